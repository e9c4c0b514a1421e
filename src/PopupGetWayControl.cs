using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ContentsCommon.PacketData;

/// <summary>
/// The guide to where a lacking resource is got. The popup's art holds, under Ways, a group per
/// resource (named as the ShortageItem) with a button per way (named as the GetWay). Picking a way
/// closes this guide, and the popup it was called from unless that is the way's own popup, and
/// opens the way's screen.
/// </summary>
public class PopupGetWayControl : MonoBehaviour
{
	public delegate void ClosePopupDelegate(Transform trnfCallPopup);
	public delegate bool CheckPopupControlDelegate(GetWay getway);
	public delegate void ToastingDelegate(string sMsg, int type, ToastPosition position);
	public delegate bool IsMenuActivate(int nActivationNo);

	public event UnityAction<int> ChargeDiaEvent;
	public event UnityAction<int> CharacterEvent;
	public event UnityAction<int> ExchangeEvent;
	public event UnityAction<int> QuestEvent;
	public event UnityAction<int> DungeonEvent;
	public event UnityAction<int> TrainingEvent;
	public event UnityAction AchieveEvent;
	public event UnityAction AuctionEvent;
	public event UnityAction PetEvent;
	public event UnityAction GuildPointEvent;
	public event UnityAction<int> LuxuryMarketEvent;
	public event UnityAction<int> PointChangeEvent;
	public event UnityAction MapPopupEvent;

	public event ClosePopupDelegate ClosePopupEvent;
	public event CheckPopupControlDelegate CheckPopupControlEvent;
	public event ToastingDelegate ToastingEvent;
	public event IsMenuActivate IsMenuActivateEvent;

	/// <summary>
	/// The ways that open a menu the player may not have yet, by its menu activation number.
	/// </summary>
	private static readonly Dictionary<GetWay, int> s_activationNoDic = new Dictionary<GetWay, int>
	{
		{ GetWay.GoldDungeon, (int)MenuComponent.GoldDungeon },
		{ GetWay.GouthanMine, (int)MenuComponent.OreDigging },
		{ GetWay.SuppressionQuest, (int)MenuComponent.Suppression },
		{ GetWay.StroyDungeon, (int)MenuComponent.StoryDungeon },
		{ GetWay.DailyQuest, (int)MenuComponent.DailyQuest },
		{ GetWay.FieldOfHonor, (int)MenuComponent.FieldOfHonour },
		{ GetWay.SecretRoom, (int)MenuComponent.SecretChamber },
	};

	private Transform m_trnfCallPopup;
	private UnityAction m_closeAction;

	public void SetCallPopup(Transform trnfCallPopup)
	{
		m_trnfCallPopup = trnfCallPopup;
	}

	public void SetCloseAction(UnityAction action)
	{
		m_closeAction = action;
	}

	/// <summary>
	/// Shows the group of ways for the lacking resource and hides the others.
	/// </summary>
	public void DisplayGetWay(ShortageItem shortage)
	{
		Transform trnfWays = transform.Find("PopupBackground/Ways");
		for (int i = 0; i < trnfWays.childCount; i++)
		{
			trnfWays.GetChild(i).gameObject.SetActive(trnfWays.GetChild(i).name == shortage.ToString());
		}

		Transform trnfGroup = trnfWays.Find(shortage.ToString());
		trnfGroup.gameObject.SetActive(true);
		for (int i = 0; i < trnfGroup.childCount; i++)
		{
			GetWay getway;
			if (!Enum.TryParse(trnfGroup.GetChild(i).name, out getway))
				continue;

			Button btn = trnfGroup.GetChild(i).GetComponent<Button>();
			btn.onClick.RemoveAllListeners();
			btn.onClick.AddListener(() => { OnSelectWay(getway); });
		}
	}

	/// <summary>
	/// Closes the popup this guide was called from, then the guide itself.
	/// </summary>
	public void CloseCallPopup()
	{
		if (m_trnfCallPopup != null)
		{
			ClosePopupEvent(m_trnfCallPopup);
		}
		if (m_closeAction != null)
		{
			m_closeAction();
		}
		CloseGetWay();
	}

	private void CloseGetWay()
	{
		transform.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.Invoke();
	}

	/// <summary>
	/// The way's screen is taken before the guide closes, since closing it drops its listeners.
	/// </summary>
	private void OnSelectWay(GetWay getway)
	{
		int nActivationNo;
		if (s_activationNoDic.TryGetValue(getway, out nActivationNo) && !IsMenuActivateEvent(nActivationNo))
		{
			ToastingEvent(Config.instance.Dic["A03_TXT_280"], 0, ToastPosition.Center);
			return;
		}

		UnityAction openWay = GetOpenAction(getway);

		if (CheckPopupControlEvent(getway))
			CloseGetWay();
		else
			CloseCallPopup();

		openWay();
	}

	private UnityAction GetOpenAction(GetWay getway)
	{
		UnityAction<int> charge = ChargeDiaEvent, character = CharacterEvent, exchange = ExchangeEvent, quest = QuestEvent;
		UnityAction<int> dungeon = DungeonEvent, training = TrainingEvent, luxury = LuxuryMarketEvent, point = PointChangeEvent;
		UnityAction achieve = AchieveEvent, auction = AuctionEvent, pet = PetEvent, guildPoint = GuildPointEvent, map = MapPopupEvent;

		switch (getway)
		{
			case GetWay.GoldDungeon:
			case GetWay.MadrigalGift:
				return () => { training((int)TrainingPopupState.DailyZone); };
			case GetWay.GouthanMine:
			case GetWay.SpecialTraining:
				return () => { training((int)TrainingPopupState.SpecialZone); };
			case GetWay.AbyssTower:
				return () => { training((int)TrainingPopupState.AbyssTower); };
			case GetWay.FieldOfHonor:
				return () => { training((int)TrainingPopupState.FieldOfHonor); };
			case GetWay.DailyExchange:
				return () => { exchange((int)DailyExchangeShopState.DailyExchange); };
			case GetWay.Auction:
				return auction;
			case GetWay.SuppressionQuest:
				return () => { quest((int)QuestPopupState.SuppressionQuest_ListAndInfo); };
			case GetWay.DailyQuest:
				return () => { quest((int)QuestPopupState.DailyQuest_ListAndInfo); };
			case GetWay.Achievement:
				return achieve;
			case GetWay.ChargeDia:
				return () => { charge(0); };
			case GetWay.LuxuryDiaShop:
				return () => { luxury(0); };
			case GetWay.MagicPowderExchange:
				return () => { point(0); };
			case GetWay.Disassemble:
				return () => { character((int)CharacterPopupState.InventorySlotList); };
			case GetWay.PetDisassemble:
				return pet;
			case GetWay.GuildPoint:
				return guildPoint;
			case GetWay.StroyDungeon:
				return () => { dungeon((int)DungeonPopupState.StoryMode); };
			case GetWay.PartyDungeon:
				return () => { dungeon((int)DungeonPopupState.Party); };
			case GetWay.SkyDungeon:
				return () => { dungeon((int)DungeonPopupState.SkyDungeon); };
			default:
				// The coral island, the secret room and the field are reached through the map.
				return map;
		}
	}
}
