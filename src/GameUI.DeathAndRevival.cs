/*
 * Runs the death flow for the player's hero: it picks a battlefield or normal death panel, runs a
 * per-second countdown, and then revives the hero or leaves the area. OpenDeadPopup chooses the
 * path and schedules the next step through Invoke. The panel then counts down from m_nDeadSec, and
 * the panel buttons or a timeout lead into GoToRevive or GoToTown. Invoke, StartCoroutine and
 * StopCoroutine all refer to methods by string name, so renaming any of those methods silently
 * breaks the chain. The file also holds the sound, toast, HUD-clearing and "get way" popup helpers
 * that the rest of GameUI uses.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System;
using System.Collections;
using System.Collections.Generic; // List

public partial class GameUI : MonoBehaviour
{
	public void OpenDeadPopup(string sNm)
	{
		// The death is tracked before the scene check, so it is recorded even in the scene that
		// shows no popup.
		Config.instance.SendTrackEvent("Character Die", null);
		
		// In the FOH scene no death UI is shown, and movement is not locked here.
		if (SceneManager.GetActiveScene().name == Config.instance.FOH.SceneName)
		{
			return;
		}
		
		// Arena and both battlefield scenes use the short 3-second free-revive panel instead of
		// the paid revival panel.
		if (SceneManager.GetActiveScene().name.CompareTo(Config.instance.Arena.SceneName) == 0
		    || SceneManager.GetActiveScene().name.CompareTo(Config.instance.TeamBattlefield.SceneName) == 0
		    || SceneManager.GetActiveScene().name.CompareTo(Config.instance.GuildBattlefield.SceneName) == 0)
		{
			m_sKillerName = sNm;
			IsMovable = false;

			if (m_popTrainingCtrl != null)
			{
				m_popTrainingCtrl.SleepFieldOfHonor();
			}

			if (m_tutorialCtrl != null)
			{
				CloseQuestTutorial();
			}

			// The 2-second delay lets the death play out before the panel appears.
			Invoke("OpenBattlefieldDeadPopup", 2);
		}
		else
		{
			m_sKillerName = sNm;
			IsMovable = false;

			int nResurrectionCount = 0;
			VIPLevel level = Config.instance.SelectedPlayCharacter.GetMyVIPLevel();
			if (level != null)
			{
				nResurrectionCount = level.ResurrectionCount;
			}

			// The key is created so that later GetInt calls in OpenPopupProcess read a stored
			// value.
			if (!PlayerPrefs.HasKey("AutoReviveId"))
			{
				PlayerPrefs.SetInt("AutoReviveId", 0);
			}

			// With auto-revive on, the popup is skipped whenever any revival means exists: item
			// 41001 in the inventory, enough Dia, or unused VIP revivals. GoToRevive then decides
			// which of these is spent.
			if (PlayerPrefs.GetInt("AutoReviveId", 0) == 1)
			{
				InventorySlot revivalSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(match => match.SlotItem is HeroItem && (match.SlotItem as HeroItem).ItemId == 41001);
				if (revivalSlot != null
				    || Config.instance.SelectedPlayCharacter.Dia >= Config.instance.GameConfig.ResurrectionUnOwnDia
				    || nResurrectionCount > Config.instance.SelectedPlayCharacter.GetRevivalCount())
				{
					// This returns before SleepFieldOfHonor and CloseQuestTutorial, so those run
					// only when the popup path is taken.
					Invoke("GoToRevive", 4);
					return;
				}
				else
				{
					// If auto-revive cannot pay, a toast is shown and the code falls through to
					// the normal popup.
					DisplayToastMessage(Config.instance.Dic["A02_TXT_062"], 0);
				}
			}

			if (m_popTrainingCtrl != null)
			{
				m_popTrainingCtrl.SleepFieldOfHonor();
			}

			if (m_tutorialCtrl != null)
			{
				CloseQuestTutorial();
			}

			Invoke("OpenPopupProcess", 2);
		}
	}

	public void CloseDeadPopup()
	{
		// This cancels a still-pending delayed open as well as a running countdown, so the panel
		// cannot reappear after being closed.
		CancelInvoke("OpenPopupProcess");
		StopCoroutine("StartDeadCountDown");
		
		m_trnfPanelDead.gameObject.SetActive(false);
	}

	private void OpenBattlefieldDeadPopup()
	{
		// The battlefield countdown starts at 3 seconds, compared with 30 for the normal panel.
		m_nDeadSec = 3;

		m_trnfPanelDeadInBattlefield.Find("Title/TextMon").GetComponent<Text>().text = m_sKillerName;
		m_trnfPanelDeadInBattlefield.Find("ImageTimer/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_167"], m_nDeadSec);
		m_trnfPanelDeadInBattlefield.gameObject.SetActive(true);
		
		PlaySound("DEAD");
		StartCoroutine("StartDeadCountDownInBattlefield");
	}
	
	private void OpenPopupProcess()
	{
		// When the flag is false, this call only sets it and shows nothing; a later invocation,
		// with the flag already true, builds and opens the panel.
		if (!m_bOpenDeadPopup)
		{
			m_bOpenDeadPopup = true;
			return;
		}
		
		// Other popups are cleared only outside Region and Town; m_nPopup is reset before the
		// PopupClear delegate runs.
		if (PopupClear != null && InGameController.Inst.Location != PlayerLocation.Region && InGameController.Inst.Location != PlayerLocation.Town)
		{
			m_nPopup = 0;
			PopupClear();
		}
		
		int nResurrectionCount = 0;
		VIPLevel level = Config.instance.SelectedPlayCharacter.GetMyVIPLevel();
		InventorySlot revivalSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(match => match.SlotItem is HeroItem && (match.SlotItem as HeroItem).ItemId == 41001);
		if (level != null)
		{
			nResurrectionCount = level.ResurrectionCount;
		}
		
		m_nDeadSec = 30;
		
		m_trnfPanelDead.Find("Title/TextMon").GetComponent<Text>().text = m_sKillerName;
		// This shows remaining VIP revivals against the total; with 3 allowed and 1 used the
		// format arguments are (2, 3). The branches below may overwrite it.
		m_trnfPanelDead.Find("ImageVip/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A02_TXT_034"], (nResurrectionCount - Config.instance.SelectedPlayCharacter.GetRevivalCount()), nResurrectionCount);
		// The label and button follow the same priority GoToRevive uses: free VIP revivals first,
		// then item 41001, then paying Dia.
		if (nResurrectionCount > Config.instance.SelectedPlayCharacter.GetRevivalCount())
		{
			m_trnfPanelDead.Find("ImageVip/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A02_TXT_034"], (nResurrectionCount - Config.instance.SelectedPlayCharacter.GetRevivalCount()), nResurrectionCount);
			m_trnfPanelDead.Find("ButtonHp").GetComponent<Button>().interactable = true;
		}
		else if (revivalSlot != null)
		{
			m_trnfPanelDead.Find("ImageVip/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A02_BTN_067"], Config.instance.SelectedPlayCharacter.GetItemCount(revivalSlot.SlotItemId));
			m_trnfPanelDead.Find("ButtonHp").GetComponent<Button>().interactable = true;
		}
		else
		{
			m_trnfPanelDead.Find("ImageVip/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A02_TXT_035"], Config.instance.GameConfig.ResurrectionUnOwnDia);
			// In the Dia case the button is enabled only if the character holds at least
			// ResurrectionUnOwnDia.
			m_trnfPanelDead.Find("ButtonHp").GetComponent<Button>().interactable = (Config.instance.SelectedPlayCharacter.Dia >= Config.instance.GameConfig.ResurrectionUnOwnDia);
		}

		m_trnfPanelDead.Find("ImageTimer/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A02_TXT_033"], m_nDeadSec);

		// Town and Region use different button captions from dungeon-type locations, matching the
		// different outcomes in GoToTown.
		if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Town || Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Region)
		{
			m_trnfPanelDead.Find("ButtonHp/Text").GetComponent<Text>().text = Config.instance.Dic["A02_BTN_048"];
			m_trnfPanelDead.Find("ButtonSafe/Text").GetComponent<Text>().text = Config.instance.Dic["A02_BTN_049"];
		}
		else
		{
			m_trnfPanelDead.Find("ButtonHp/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_042"];
			m_trnfPanelDead.Find("ButtonSafe/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_097"];
		}

		DisplayDeadTip();
		// The tip section is built from whichever tip entries DisplayDeadTip left non-null.
		SettingDeadTip((m_DeadTipLowLevelEntry != null), (m_DeadTipHighLevelEntry != null));
		
		// The toggle shows the stored auto-revive preference, where 1 means on.
		m_trnfPanelDead.Find("AutoRevive/Toggle").GetComponent<Toggle>().isOn = (PlayerPrefs.GetInt("AutoReviveId") == 1);
		m_trnfPanelDead.gameObject.SetActive(true);
		
		PlaySound("DEAD");
		StartCoroutine("StartDeadCountDown");
	}

	private void SettingDeadTip(bool bExistDeadTipLowLevel, bool bExistDeadTipHighLevel)
	{
		// The tip text, button and caption show if either tip exists; otherwise only the "none"
		// text shows.
		bool isExist = (bExistDeadTipLowLevel || bExistDeadTipHighLevel);
		m_trnfPanelDead.Find("Image2/Text0").gameObject.SetActive(isExist);
		m_trnfPanelDead.Find("Image2/Button").gameObject.SetActive(isExist);
		m_trnfPanelDead.Find("Image2/Text1").gameObject.SetActive(isExist);
		m_trnfPanelDead.Find("Image2/TextNone").gameObject.SetActive(!isExist);

		m_trnfPanelDead.Find("Image2/Tip/LowLv").gameObject.SetActive(bExistDeadTipLowLevel);
		m_trnfPanelDead.Find("Image2/Tip/HighLv").gameObject.SetActive(bExistDeadTipHighLevel);

		// When both tips exist, the low-level tip sets the caption and button text, and the
		// high-level branch is not used.
		if (bExistDeadTipLowLevel)
		{
			m_trnfPanelDead.Find("Image2/Text0").GetComponent<Text>().text = Config.instance.Dic["A02_TXT_157"];

			m_trnfPanelDead.Find("Image2/Tip/LowLv/Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_game", m_DeadTipLowLevelEntry.IconName);
			m_trnfPanelDead.Find("Image2/Tip/LowLv/Text").GetComponent<Text>().text = m_DeadTipLowLevelEntry.Name;
			m_trnfPanelDead.Find("Image2/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A02_BTN_079"];
		}
		else if (bExistDeadTipHighLevel)
		{
			m_trnfPanelDead.Find("Image2/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A02_BTN_080"];
		}
	}

	IEnumerator StartDeadCountDownInBattlefield()
	{
		while(true) 
		{
			yield return new WaitForSeconds(1);

			// m_nDeadSec is decremented before display, so a start of 3 shows 2, 1 and 0 on
			// successive ticks.
			m_trnfPanelDeadInBattlefield.Find("ImageTimer/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_167"], --m_nDeadSec);

			Debug.Log(m_nDeadSec);
			// At zero the hero is revived for free rather than sent away, and the loop ends.
			if (m_nDeadSec == 0)
			{
				GoToFreeRevive();
				break;
			}
		}
	}

	private void GoToFreeRevive()
	{
		IsMovable = true;
		// This stops the countdown when GoToFreeRevive is reached from elsewhere; when the
		// coroutine itself calls it, the following break ends the loop.
		StopCoroutine("StartDeadCountDownInBattlefield");
		
		m_trnfPanelDeadInBattlefield.gameObject.SetActive(false);
		
		InGameController.Inst.SendHeroInstantRevival();
	}

	IEnumerator StartDeadCountDown() 
	{
		while(true) 
		{
			yield return new WaitForSeconds(1);
			// Each tick lowers m_nDeadSec before formatting, so the last text shown is the zero
			// value.
			m_trnfPanelDead.Find("ImageTimer/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A02_TXT_033"], --m_nDeadSec);
			
			if (m_nDeadSec == 0)
			{
				// When the timer runs out, the player leaves the area as if they had pressed the
				// leave button.
				GoToTown();
				Config.instance.CreatePlacement("Character Die");
				break;
			}
		}
	}

	public void GoToTown(bool bShowDeadTip = false)
	{
		// The tip entries are kept only when the caller asks to show the dead tip; otherwise they
		// are cleared before leaving.
		if (!bShowDeadTip)
		{
			m_DeadTipLowLevelEntry = null;
			m_DeadTipHighLevelEntry = null;
		}

		StopCoroutine("StartDeadCountDown");
		// In Town there is nowhere to leave to, so the panel is only hidden.
		if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Town)
		{
			m_trnfPanelDead.gameObject.SetActive(false);
		}
		else {
			// Each listed location has its own controller, which sends that mode's abandon or exit
			// request. Any other location reloads Town through the MoveScene coroutine.
			switch (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location)
			{
				case PlayerLocation.FallenCity:
					FallenCityController.Inst.SendFallenCityAbandon();
					break;
				case PlayerLocation.SecretChamber:
					SecretChamberController.Inst.SendSecretChamberAbandon();
					break;
				case PlayerLocation.Dungeon:
					DungeonController.Inst.SendStoryDungeonAbandonEvent();
					break;
				case PlayerLocation.ExpDungeon:
					ExpDungeonController.Inst.SendExpDungeonAbandonEvent();
					break;
				case PlayerLocation.AnkouTomb:
					AnkouTombController.Inst.SendAnkouTombAbandon();
					break;
				case PlayerLocation.TradeShip:
					TradeShipController.Inst.SendTradeShipAbandon();
					break;
				case PlayerLocation.AbyssTower:
					AbyssTowerController.Inst.SendAbyssTowerExit();
					break;
				case PlayerLocation.GouthanMine:
					GouthanMineController.Inst.SendGouthanMineExit();
					break;				
				case PlayerLocation.BossAnnihilation:
					BossAnnihilationController.Inst.SendBossAnnihilationExit();
					break;
				case PlayerLocation.GuildDungeon:
					GuildDungeonController.Inst.SendExitDungeon();
					break;
				case PlayerLocation.ActualTraining:
					ActualTrainingController.Inst.SendActualTrainingExit();
					break;
				case PlayerLocation.SkyDungeon:
					SkyDungeonController.Inst.SendSkyDungeonAbandon();
					break;
				default:
					StartCoroutine("MoveScene");
					break;

			}
			m_trnfPanelDead.gameObject.SetActive(false);
		}
	}

	public void GoToRevive()
	{
		// Tips are cleared first, so a later popup does not show stale entries.
		m_DeadTipLowLevelEntry = null;
		m_DeadTipHighLevelEntry = null;

		if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Town)
		{
			m_trnfPanelDead.gameObject.SetActive(false);
		}
		else
		{
			IsMovable = true;
			
			// SetAutoBeforeDead is called before any revival request goes out.
			InGameController.Inst.FindPlayer().playerControl.SetAutoBeforeDead();
			int nResurrectionCount = 0;
			VIPLevel level = Config.instance.SelectedPlayCharacter.GetMyVIPLevel();
			InventorySlot revivalSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(match => match.SlotItem is HeroItem && (match.SlotItem as HeroItem).ItemId == 41001);
			if (level != null)
			{
				nResurrectionCount = level.ResurrectionCount;
			}
			
			if (m_popTrainingCtrl != null)
			{
				m_popTrainingCtrl.RevivalFieldOfHonor();
			}
			
			// The means are tried in a fixed order: free VIP revivals, then item 41001, then Dia.
			// In each success case the countdown stops and the panel hides before the request is
			// sent.
			if (nResurrectionCount > Config.instance.SelectedPlayCharacter.GetRevivalCount())
			{
				StopCoroutine("StartDeadCountDown");
				m_trnfPanelDead.gameObject.SetActive(false);
				InGameController.Inst.SendHeroInstantRevival();
				// The button is re-enabled after the panel is hidden, so it starts enabled the
				// next time the panel opens.
				m_trnfPanelDead.Find("ButtonHp").GetComponent<Button>().interactable = true;
			}
			else if (revivalSlot != null)
			{
				StopCoroutine("StartDeadCountDown");
				m_trnfPanelDead.gameObject.SetActive(false);
				InGameController.Inst.SendRevivalStoneInstantRevival();
			}
			else if (Config.instance.SelectedPlayCharacter.Dia >= Config.instance.GameConfig.ResurrectionUnOwnDia)
			{
				StopCoroutine("StartDeadCountDown");
				m_trnfPanelDead.gameObject.SetActive(false);
				InGameController.Inst.SendDiaInstantRevival();
			}
			else
			{
				// If nothing can pay, only a toast is shown, and the panel and countdown are left
				// as they are.
				DisplayToastMessage(Config.instance.Dic["A02_TXT_062"], 0);
			}
		}
	}

	IEnumerator MoveScene() {
		// The 1.2-second wait happens only when the player leaves before the timer ends; after a
		// timeout m_nDeadSec is 0 and the scene loads at once.
		if (m_nDeadSec > 0)
		{
			yield return new WaitForSeconds(1.2f);
		}

		if (SceneManager.GetActiveScene().name == Config.instance.ActualTraining.SceneName)
		{
			// Server time spent since entering is deducted from the remaining training time; for
			// example, 600 seconds remaining with 125 elapsed leaves 475.
			Config.instance.ActualTraining.SetRemainTime(Config.instance.ActualTraining.RemainTime - (float)(Config.instance.GameConfig.GetCurrentServerTime() - Config.instance.ActualTraining.EnterTime).TotalSeconds);
		}
		
		// LoadScene is started by name with "Town" as its argument, and the panel is hidden right
		// away without waiting for the load.
		StartCoroutine("LoadScene", "Town");
		m_trnfPanelDead.gameObject.SetActive(false);
	}

	public void ReActiveRevivalDeadPopupButton()
	{
		// Both panel buttons are turned back on together.
		m_trnfPanelDead.Find("ButtonHp").GetComponent<Button>().interactable = true;
		m_trnfPanelDead.Find("ButtonSafe").GetComponent<Button>().interactable = true;
	}

	public void PlaySound(string sDv = "BTN")
	{
		// A missing SfxSoundId counts as 1, so sound plays by default. Sounds are also dropped
		// while the scene is changing.
		if (PlayerPrefs.GetInt("SfxSoundId", 1) == 0 || IsSceneChanging)
		{
			return;
		}

		SoundController.Instance.PlayGUISound(sDv);
	}

	public void PlayButtonSound()
	{
		PlaySound("BTN");
	}

	public void ClearAllHUDs()
	{
		// A HUD child whose name is a pool key goes back to the pool; any other child is
		// destroyed.
		for (int i = 0; i < m_trnfPanelHUD.childCount; ++i)
		{
			if (m_gameUIObjectPool.ContainsKey(m_trnfPanelHUD.GetChild(i).name))
			{
				m_gameUIObjectPool.PushObject(m_trnfPanelHUD.GetChild(i).name, m_trnfPanelHUD.GetChild(i).gameObject);
			}
			else {
				Destroy(m_trnfPanelHUD.GetChild(i).gameObject);
			}
		}
	}
		
	public IEnumerator DisplayToastMessageWithDelay(string sMsg)
	{
		// The toast appears 2 seconds after the coroutine is started; it must be run with
		// StartCoroutine to have any effect.
		yield return new WaitForSeconds(2.0f);

		DisplayToastMessage(sMsg, 0);
	}
	
	//Back compadible function overload
	public void DisplayToastMessage(string sMsg, int type = 0, ToastPosition position = ToastPosition.Center){
		// All toast overloads end here; type is passed on as a plain int.
		m_toastCtrl.DispatchToast(sMsg, type, position);
	}

	public void ClearToastQueue(ToastPosition position = ToastPosition.Center) {
		m_toastCtrl.ClearToastQueue(position);
	}

	public void DisplayToastMessage(string sMsg, ToastType type, ToastPosition position = ToastPosition.Center){
		// The enum is cast to its int value so callers using ToastType reach the same dispatch.
		DisplayToastMessage(sMsg, (int)type, position);
	}

	public void OpenGetWayPopup(ShortageItem shortage, UnityAction action = null)
	{
		// GetWayPopup may show a toast instead of creating the popup, which is why m_popGetWayCtrl
		// is checked before use.
		GetWayPopup (shortage);

		if (m_popGetWayCtrl == null) {
			return;
		}

		if (action != null) {
			// The close action is set only when one is given, so any action set earlier stays in
			// place.
			m_popGetWayCtrl.SetCloseAction (action);
		}

		m_popGetWayCtrl.DisplayGetWay(shortage);
	}

	public void OpenGetWayPopup(ShortageItem shortage, Transform trnfCallPopup)
	{
		GetWayPopup (shortage);
			
		if (m_popGetWayCtrl == null) {
			return;
		} 

		// This overload records the calling popup's transform before displaying, and also creates
		// a placement.
		m_popGetWayCtrl.SetCallPopup(trnfCallPopup);
		m_popGetWayCtrl.DisplayGetWay(shortage);

		Config.instance.CreatePlacement ("Abandon Shop");
	}

	private void GetWayPopup(ShortageItem shortage)
	{
		// Outside Town and Region the popup is never built; a toast names the shortage, with one
		// message for TotalGold and another for any other item.
		if (InGameController.Inst.Location != PlayerLocation.Town && InGameController.Inst.Location != PlayerLocation.Region)
		{
			if (shortage == ShortageItem.TotalGold)
			{
				DisplayToastMessage(Config.instance.Dic["A05_TXT_220"], 0);
			}
			else
			{
				DisplayToastMessage(Config.instance.Dic["A05_TXT_221"], 0);
			}

			return;
		}

		// Only one instance is created, and it is reused while the reference is held. This also
		// keeps the event handlers below from being added twice.
		if (m_popGetWayCtrl != null) {
			return;
		}

		Debug.Log ("OpenGetWayPopup");

		GameObject objGetWay = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_getway", "PanelPopupGetWay"));
		RectTransform rect = objGetWay.transform.GetComponent<RectTransform>();
		rect.name = "PanelPopupGetWay";
		rect.SetParent(GameObject.Find("Canvas2").transform);
		// The popup is placed under Canvas2 and stretched to fill it by zeroing both offsets and
		// resetting position, scale and rotation.
		rect.anchoredPosition3D = new Vector3(0, 0, 0);
		rect.offsetMax = new Vector2(0, 0);
		rect.offsetMin = new Vector2(0, 0);
		rect.localScale = new Vector3(1, 1, 1);
		rect.localEulerAngles = new Vector3(0, 0, 0);
		m_popGetWayCtrl = rect.GetComponent<PopupGetWayControl>();
		
		// event addListeners
		m_popGetWayCtrl.ChargeDiaEvent += OpenLuxuryMarketPopup;
		// Each destination event opens the matching GameUI popup, so the popup can route the
		// player without knowing about those panels.
		m_popGetWayCtrl.CharacterEvent += OpenCharacterPopup;
		m_popGetWayCtrl.ExchangeEvent += OpenDailyExchangeShopPopup;
		m_popGetWayCtrl.QuestEvent += OpenQuestPopup;
		m_popGetWayCtrl.DungeonEvent += OpenDungeonPopup;
		m_popGetWayCtrl.TrainingEvent += OpenTrainingPopup;
		m_popGetWayCtrl.AchieveEvent += OpenAchieveAllPopup;
		m_popGetWayCtrl.AuctionEvent += OpenExchangeShopPopup;
		m_popGetWayCtrl.PetEvent += OpenPetPopup;
		m_popGetWayCtrl.GuildPointEvent += OpenGuildPopup;
		m_popGetWayCtrl.LuxuryMarketEvent += OpenLuxuryMarketPopup;
		m_popGetWayCtrl.PointChangeEvent += OpenGachaMarketPopup;
		m_popGetWayCtrl.MapPopupEvent += OpenMapPopup;

		// These handlers let the popup close its caller, ask about popup and menu state, and show
		// toasts through GameUI.
		m_popGetWayCtrl.ClosePopupEvent += CloseCallPopup;
		m_popGetWayCtrl.CheckPopupControlEvent += CheckPopupControl;
		m_popGetWayCtrl.ToastingEvent += DisplayToastMessage;
		m_popGetWayCtrl.IsMenuActivateEvent += IsMenuActivated;
		
		// close button의 event를 강제로 바꾼다
		Button btnClosePopup = rect.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
		// Removing the prefab's listeners first means CloseGetWayPopup is the only handler that
		// runs.
		btnClosePopup.onClick.RemoveAllListeners();
		btnClosePopup.onClick.AddListener(CloseGetWayPopup);
	}
}
