/*
 * Handles the daily and suppression quest requests and replies, the statue, character and
 * assignment popups, and shortcut methods that open a popup at a given menu page. The quest
 * completion Send methods clear an auto-popup flag on the selected character and then forward to
 * _controller. The matching Update methods are called when the reply arrives, and they redraw the
 * quest popup and the assignment button. Each popup is built the same way: its prefab is
 * instantiated under m_trnfCanvas, its RectTransform is reset and its control is stored in a field
 * that also blocks a second open. Closing it removes the same handlers, destroys the object,
 * clears the field and unloads unused assets. m_nPopup records which popup is showing, and the
 * suppression quest update reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using ClientCommon;
using UnityEngine.Events;

public partial class GameUI : MonoBehaviour 
{
	#region Quest
	/// <summary>
	/// Forwards straight to the controller. Unlike the completion senders below, it leaves
	/// OpenDailyQuestPopupAuto as it is.
	/// </summary>
	public void SendDailyQuestRoundStarGradeUpgrade()
	{
		_controller.SendDailyQuestRoundStarGradeUpgrade();
	}
	/// <summary>
	/// Refreshes the quest popup only, with no null check, so m_popQuestCtrl must exist when the
	/// reply arrives.
	/// </summary>
	public void UpdateDailyQuestRoundStarGradeUpgrade()
	{
		m_popQuestCtrl.UpdateDailyQuestRoundStarGradeUpgrade();
	}

	public void SendDailyQuestRoundComplete()
	{
		// The flag is cleared before the request goes out, so it is already false when the reply
		// triggers UpdateDailyQuestRoundComplete.
		Config.instance.SelectedPlayCharacter.OpenDailyQuestPopupAuto = false;
		_controller.SendDailyQuestRoundComplete();
	}

	/// <summary>
	/// UpdateDailyQuest runs first so the quest data is current before the popup shows the round
	/// reward and the assignment button is redrawn.
	/// </summary>
	public void UpdateDailyQuestRoundComplete()
	{
		UpdateDailyQuest();
		m_popQuestCtrl.UpdateDayQuestCompleteReward();
	    UpdateAssignmentButton();
	}

	/// <summary>
	/// Same steps as SendDailyQuestRoundComplete, but it sends the paid-completion request.
	/// </summary>
	public void SendDailyQuestRoundPayComplete()
	{
		Config.instance.SelectedPlayCharacter.OpenDailyQuestPopupAuto = false;
		_controller.SendDailyQuestRoundPayComplete();
	}

	public void UpdateDailyQuestRoundPayComplete()
	{
		UpdateDailyQuest();
		m_popQuestCtrl.UpdateDayQuestCompleteReward();
	    UpdateAssignmentButton();
	}

	public void SendDailyQuestTotalComplete()
	{
		Config.instance.SelectedPlayCharacter.OpenDailyQuestPopupAuto = false;
		_controller.SendDailyQuestTotalComplete();
	}

	/// <summary>
	/// Differs from the per-round updates only in calling UpdateDayQuestAllComplete instead of the
	/// round reward view.
	/// </summary>
	public void UpdateDailyQuestTotalComplete()
	{
		UpdateDailyQuest();
		m_popQuestCtrl.UpdateDayQuestAllComplete();
	    UpdateAssignmentButton();
	}

	/// <summary>
	/// Makes sure the scroll list holds the two suppression entries, ImageQuest1 and ImageQuest4.
	/// It shows the scroll, creates the entries if they are missing, then shows the Toggle once the
	/// list has more than two children.
	/// </summary>
	public void InstantiateSupressionQuestPanel()
	{


		if(m_trnfPanelQuest.Find("ImageQuestScroll").gameObject.activeSelf == false)
		{
			m_trnfPanelQuest.Find("ImageQuestScroll").gameObject.SetActive(true);
		}
		
		// This check runs before any entries are added, so it counts only the children already
		// there.
		if(m_trnfPanelQuest.Find("ImageQuestScroll/List").childCount > 2)
		{
			m_trnfPanelQuest.Find("Toggle").gameObject.SetActive(true);
		}
		
		
		// ImageQuest1 alone serves as the marker that both entries have already been created.
		if(m_trnfPanelQuest.Find("ImageQuestScroll/List/ImageQuest1") == null)
		{
			Transform trnfList = m_trnfPanelQuest.Find("ImageQuestScroll/List");
			
			// Both entries are copies of the ImageQuest2 prefab from the gui_game bundle.
			GameObject goImageQuest = Config.instance.LoadBundleAsset<GameObject>("gui_game", "ImageQuest2");
			
			RectTransform rctrnfImageQuest = (Instantiate(goImageQuest) as GameObject).GetComponent<RectTransform>();
			// UpdateSupressionQuest finds the labels by the paths ImageQuest1/Text and
			// ImageQuest4/Text, so these names must stay in step with it.
			rctrnfImageQuest.name = "ImageQuest1";
			rctrnfImageQuest.SetParent(trnfList);
			// SetParent keeps the world transform by default, so position, scale and rotation are
			// reset to sit at the parent's origin unscaled and unrotated.
			rctrnfImageQuest.anchoredPosition3D = new Vector3(0f, 0f, 0f);
			rctrnfImageQuest.localScale = new Vector3(1f, 1f, 1f);
			rctrnfImageQuest.localEulerAngles = new Vector3(0f, 0f, 0f);           
			
            // Removing the listeners first leaves DoQuest3 as the only click handler, whatever the
            // prefab carried.
            rctrnfImageQuest.GetComponent<Button>().onClick.RemoveAllListeners();
			rctrnfImageQuest.GetComponent<Button>().onClick.AddListener(DoQuest3);
			
			
			// The second copy shows the same text and has the same click handler as ImageQuest1.
			RectTransform rctrnfImageQuestScroll = (Instantiate(goImageQuest) as GameObject).GetComponent<RectTransform>();
			rctrnfImageQuestScroll.name = "ImageQuest4";
			rctrnfImageQuestScroll.SetParent(trnfList);
			rctrnfImageQuestScroll.anchoredPosition3D = new Vector3(0f, 0f, 0f);
			rctrnfImageQuestScroll.localScale = new Vector3(1f, 1f, 1f);
			rctrnfImageQuestScroll.localEulerAngles = new Vector3(0f, 0f, 0f);           
			
			rctrnfImageQuestScroll.GetComponent<Button>().onClick.RemoveAllListeners();
			rctrnfImageQuestScroll.GetComponent<Button>().onClick.AddListener(DoQuest3);    
		}
		
		// Checked again after creation. For example, a list with one child gains two entries,
		// giving 3 > 2, so the Toggle is shown and m_subQuestSwipeCtrl is enabled.
		if(m_trnfPanelQuest.Find("ImageQuestScroll/List").childCount > 2 && m_trnfPanelQuest.Find("Toggle").gameObject.activeSelf == false)
		{
		    m_trnfPanelQuest.Find("Toggle").gameObject.SetActive(true);
		    m_subQuestSwipeCtrl.enabled = true;
		}
	}

	/// <summary>
	/// Rebuilds the suppression label and may queue an automatic popup. With no current round it
	/// shows A02_TXT_024. Once kills reach the target it shows A02_TXT_069, and otherwise it shows
	/// a progress text. SetQuestPanel runs only when there is no current round.
	/// </summary>
	public void UpdateSupressionQuest()
	{
		// Set to true whenever a current round exists. At the end it only decides whether
		// SetQuestPanel runs.
		bool 	bOpenPopup = false;

		if(Config.instance.SelectedPlayCharacter.MainQuest != null)
		{
			// Example: with m_nSupressRequireQuestId 5, a MainQuestId of 5 returns without
			// touching the labels, while 6 continues. The check is skipped when MainQuest is null.
			if(m_nSupressRequireQuestId >= Config.instance.SelectedPlayCharacter.MainQuestId)
			{
				return;
			}
		}
		// Stays empty when SuppressionQuest is null, so both labels are then cleared.
		string strQuest = string.Empty;

		// Creates the entries on demand so the label lookups near the end find them.
		if(m_trnfPanelQuest.Find("ImageQuestScroll/List/ImageQuest1") == null)
		{
			InstantiateSupressionQuestPanel();
		}
		if (Config.instance.SelectedPlayCharacter.SuppressionQuest != null)
		{
			if (Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound == null)
			{
				strQuest = Config.instance.Dic["A02_TXT_024"];
				SetVisibleSubQuestBorder(false);
			}
			else
			{
				bOpenPopup = true;

				// Looks up the target monster's display name by MonsterId. Only the progress text
				// uses it.
				string strMonsterName = Config.instance.MonsterList.Find(Monster => Monster.MonsterId == Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound.MonsterId).Name;
				
				// The round counts as finished once kills reach the target. For example,
				// MonsterCount 10 with 10 or more kills takes this branch.
				if(Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound.MonsterCount <= Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound.MonsterKillCount)
				{
					strQuest = Config.instance.Dic["A02_TXT_069"];
					SetVisibleSubQuestBorder(false);
					
					// Automatic popup handling happens only in a Region or a Town.
					if(InGameController.Inst.Location == PlayerLocation.Region || InGameController.Inst.Location == PlayerLocation.Town)
					{
						// The label still holds the previous text here, so this branch runs only
						// on the first update after the round turns complete, not on later
						// repeats.
						if(m_trnfPanelQuest.Find("ImageQuestScroll/List/ImageQuest1/Text").GetComponent<Text>().text.CompareTo(Config.instance.Dic["A02_TXT_069"]) != 0)
						{
							if(Config.instance.SelectedPlayCharacter.OpenSupressionQuestPopupAuto == true)
							{
								// If m_nPopup is not 802, the flag is cleared and a Supression
								// entry is queued in m_listSubQuestQueue. If it is 802, the open
								// quest popup is refreshed and the flag stays set.
								if(m_nPopup != 802)
								{
									Config.instance.SelectedPlayCharacter.OpenSupressionQuestPopupAuto = false;
									m_listSubQuestQueue.Add(EnSubQuestType.Supression);
								}
								else
								{
									m_popQuestCtrl.UpdateSupressionQuestDisplay();
								}
							}
						}
					}
				}
				else
				{
					// The format receives the name, count, kills and count again. For example,
					// "X", 10, 3, 10 fills the four slots, and the template decides how they are
					// shown.
					strQuest = string.Format(Config.instance.Dic["A02_TXT_005"], 
					                         strMonsterName, 
					                         Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound.MonsterCount,
					                         Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound.MonsterKillCount,
					                         Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound.MonsterCount);
					
					// While the round is in progress, only an already open quest popup is
					// refreshed, and nothing is queued.
					if (m_nPopup ==802)
					{
						m_popQuestCtrl.UpdateSupressionQuestDisplay();
					}
				}
			}
		}
		
		// Both entries always get the same text.
		m_trnfPanelQuest.Find("ImageQuestScroll/List/ImageQuest1/Text").GetComponent<Text>().text = strQuest;
		m_trnfPanelQuest.Find("ImageQuestScroll/List/ImageQuest4/Text").GetComponent<Text>().text = strQuest;   
		
		if(bOpenPopup != true)
		{
			SetQuestPanel();
		}
	}

	public void SendSuppressionQuestRoundComplete()
	{
		Config.instance.SelectedPlayCharacter.OpenSupressionQuestPopupAuto = false;
		_controller.SendSuppressionQuestRoundComplete();
	}
	
	/// <summary>
	/// The reward view is updated before the label is recomputed and the assignment button redrawn.
	/// </summary>
	public void UpdateSuppressionQuestRoundComplete()
	{
		m_popQuestCtrl.UpdateSuppressionCompleteReward();
		UpdateSupressionQuest();
		UpdateAssignmentButton();
	}
	#endregion

	#region Statue
	/// <summary>
	/// A non-null m_popStatueCtrl means a statue popup is open, so a second call returns at once.
	/// Zero offsets make the popup's edges match its anchors.
	/// </summary>
	public void OpenStatuePopup(StatueType type)
	{
		if(m_popStatueCtrl != null)
			return;

		GameObject objPopupStatue = Instantiate(Config.instance.LoadBundleAsset<GameObject>("popup", "PanelPopupStatue")) as GameObject;
		RectTransform rctrnfPopupStatue = objPopupStatue.transform.GetComponent<RectTransform>();
		rctrnfPopupStatue.name = "PanelPopupStatue";
		rctrnfPopupStatue.SetParent(m_trnfCanvas);
		rctrnfPopupStatue.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		rctrnfPopupStatue.offsetMax = new Vector2(0f, 0f);
		rctrnfPopupStatue.offsetMin = new Vector2(0f, 0f);
		rctrnfPopupStatue.localScale = new Vector3(1f, 1f, 1f);
		rctrnfPopupStatue.localEulerAngles = new Vector3(0f, 0f, 0f);

		m_popStatueCtrl = rctrnfPopupStatue.GetComponent<PopupStatueControl>();
		m_popStatueCtrl.Init(type);
		
		// Clearing the listeners drops any the prefab carried, so a click plays the button sound
		// and then closes the popup.
		Button btncharcClose = rctrnfPopupStatue.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
		btncharcClose.onClick.RemoveAllListeners();
		btncharcClose.onClick.AddListener(PlayButtonSound);
		btncharcClose.onClick.AddListener(CloseStatuePopup);
		
		// These three subscriptions are exactly the ones CloseStatuePopup removes.
		m_popStatueCtrl.PraiseStatue += OnPraiseStatueHandler;
		m_popStatueCtrl.InquiryHero += InquiryCharacter;
		
		m_popStatueCtrl.PlaySound += PlaySound;
	}

	/// <summary>
	/// Expects an open popup, because m_popStatueCtrl is used without a null check. The object is
	/// detached before Destroy, which only takes effect at the end of the frame, so it leaves the
	/// canvas right away.
	/// </summary>
	public void CloseStatuePopup()
	{
		m_popStatueCtrl.PraiseStatue -= OnPraiseStatueHandler;
		m_popStatueCtrl.InquiryHero -= InquiryCharacter;
		m_popStatueCtrl.PlaySound -= PlaySound;
		
		m_popStatueCtrl.transform.SetParent(null);
		Destroy(m_popStatueCtrl.transform.gameObject);
		m_popStatueCtrl = null;
		
		UnloadUnusedAssets(false);
	}

	/// <summary>
	/// First checks that this statue can be praised. Then nType 0 means a gold praise and any other
	/// value means a dia praise. A shortage opens the get-way popup, with CloseStatuePopup as its
	/// callback, and sends nothing.
	/// </summary>
	void OnPraiseStatueHandler(StatueType statueType, int nType)
	{
		if (statueType == StatueType.ARENA && !Config.instance.SelectedPlayCharacter.PossiblePraise) {
			DisplayToastMessage(Config.instance.Dic ["A32_TXT_011"], 0, ToastPosition.Center);
			return;
		}
		if(statueType == StatueType.GUILD && !Config.instance.SelectedPlayCharacter.PossibleGuildBattlefieldStatuePraise)
		{
			DisplayToastMessage(Config.instance.Dic ["A32_TXT_011"], 0, ToastPosition.Center);
			return;
		}


		switch (statueType) 
		{
		case StatueType.ARENA:
		{
			if(nType == 0)
			{
				// Example: with PraiseTotalGold 1000, a TotalGold of 999 opens the get-way popup,
				// while 1000 sends the request.
				if(Config.instance.SelectedPlayCharacter.TotalGold < Config.instance.GameConfig.PraiseTotalGold)
				{
					OpenGetWayPopup(ShortageItem.TotalGold, CloseStatuePopup);
					return;
				}

				_controller.SendArenaGoldPraise();
			}
			else
			{

				if(Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.PraiseUnOwnDia)
				{
					OpenGetWayPopup(ShortageItem.Dia, CloseStatuePopup);
					return;
				}

				_controller.SendArenaUnOwnDiaPraise();
			}
		}
			break;
		case StatueType.GUILD:
		{
			if(nType == 0)
			{
				if(Config.instance.SelectedPlayCharacter.TotalGold < Config.instance.GameConfig.PraiseTotalGold)
				{
					OpenGetWayPopup(ShortageItem.TotalGold, CloseStatuePopup);
					return;
				}
				
				_controller.SendGuildBattlefieldGoldPraise();
			}
			else
			{
				
				// Same comparison as the arena case, made against PraiseUnOwnDia.
				if(Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.PraiseUnOwnDia)
				{
					OpenGetWayPopup(ShortageItem.Dia, CloseStatuePopup);
					return;
				}
				
				_controller.SendGuildBattlefieldUnOwnDiaPraise();
			}
		}
			break;

		// Any other statue type only logs a message.
		default:
			Debug.Log ("statue type is None");
			break;
		}
	}

	/// <summary>
	/// Refreshes the statue popup only if it is still open, since a reply may arrive after it
	/// closes, then shows the exp and fame toasts.
	/// </summary>
	public void UpdateGoldPraise(long lnExp, int nFamePoint)
	{
		if (m_popStatueCtrl != null) 
		{
			m_popStatueCtrl.DisplayInfo();
		}

		DisplayToastMessage(string.Format(Config.instance.Dic["A32_TXT_009"], lnExp), 0, ToastPosition.Center);
		DisplayToastMessage(string.Format(Config.instance.Dic["A32_TXT_010"], nFamePoint), 0, ToastPosition.Center);
	}

	/// <summary>
	/// Behaves exactly like UpdateGoldPraise.
	/// </summary>
	public void UpdateUnOwnDiaPraise(long lnExp, int nFamePoint)
	{
		if (m_popStatueCtrl != null) 
		{
			m_popStatueCtrl.DisplayInfo();
		}

		DisplayToastMessage(string.Format(Config.instance.Dic["A32_TXT_009"], lnExp), 0, ToastPosition.Center);
		DisplayToastMessage(string.Format(Config.instance.Dic["A32_TXT_010"], nFamePoint), 0, ToastPosition.Center);
	}

	#endregion

	public void ShowLeftTopMenu(bool bShow)
	{
		m_trnfPanelMenuLeftTop.gameObject.SetActive(bShow);
	}

	/// <summary>
	/// Left empty, so the assignment popup, which calls it, keeps its prefab background.
	/// </summary>
	public void SetBackground(Transform trnf)
	{
	}

	/// <summary>
	/// Removes the sprite and paints the panel opaque black.
	/// </summary>
	public void SetBackgroundTemp(Transform trnf)
	{
		Image imgPanel = trnf.GetComponent<Image>();
		imgPanel.sprite = null;
		imgPanel.color = new Color(0f, 0f, 0f, 1f);
	}

	#region Character
	/// <summary>
	/// Returns if the popup is already open. The main camera is switched off here and back on in
	/// CloseCharacterPopup. nDv picks the left menu and sets m_nPopup to 100 + nDv, so 3 gives 103.
	/// </summary>
	public void OpenCharacterPopup(int nDv)
	{
		if(m_popCharcCtrl != null)
			return;

		ToggleMainCameraTemp(false);
		
		GameObject objPopCharc = Instantiate(m_objPopCharc);
		RectTransform rctrnfPopCharc = objPopCharc.transform.GetComponent<RectTransform>();
		rctrnfPopCharc.name = "PanelPopupCharacter";
		rctrnfPopCharc.SetParent(m_trnfCanvas);
		rctrnfPopCharc.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		rctrnfPopCharc.offsetMax = new Vector2(0f, 0f);
		rctrnfPopCharc.offsetMin = new Vector2(0f, 0f);
		rctrnfPopCharc.localScale = new Vector3(1f, 1f, 1f);
		rctrnfPopCharc.localEulerAngles = new Vector3(0f, 0f, 0f);
		
		SetBackgroundTemp(rctrnfPopCharc);
		
		m_popCharcCtrl = rctrnfPopCharc.GetComponent<PopupCharacterControl>();
        // This is a plain assignment, not a subscription, so the close path does not remove it.
        m_popCharcCtrl.DisassembleCheck = DisassembleCheck;
        
        Button btncharcClose = rctrnfPopCharc.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
		btncharcClose.onClick.RemoveAllListeners();
		btncharcClose.onClick.AddListener(PlayButtonSound);
		btncharcClose.onClick.AddListener(OnCloseCharacterPopup);
		
		m_popCharcCtrl.ChangeAutoDistribute += SendChangeAutoDistribute;
		m_popCharcCtrl.InitiateStats += InitiateStats;
		m_popCharcCtrl.ChangeStats += ChangeStats;
		m_popCharcCtrl.PutOnGear += OnPutOnGear;
		m_popCharcCtrl.TakeOffGear += OnTakeOffGear;
		m_popCharcCtrl.DisassembleGear += OnDisassembleGear;
		m_popCharcCtrl.GoRefinery += OnGoRefinery;
		m_popCharcCtrl.UseHeroItem += OnUseHeroItem;
		m_popCharcCtrl.SellHeroItem += OnSellHeroItem;
		m_popCharcCtrl.SplitHeroItem += OnSplitHeroItem;
		m_popCharcCtrl.ExtendSlots += OnExtendSlots;
		m_popCharcCtrl.ArrangeInventory += OnArrangeInventory;
		m_popCharcCtrl.LevelUpSkill += OnLevelUpSkill;
		m_popCharcCtrl.AcquireTradition += OnAcquireTradition;
		m_popCharcCtrl.IdentifyGear += OnIdentifyGear;
		m_popCharcCtrl.AcquireOrb += OnAcquireMarble;
		m_popCharcCtrl.EnchantMount += OnEnchantMountHandler;
		m_popCharcCtrl.EvolveMount += OnEvolveMountHandler;
		m_popCharcCtrl.AcquireConstellation += OnAcquireConstellationHandler;
		m_popCharcCtrl.AcquireConstellationStep += OnAcquireConstellationStepHandler;
		m_popCharcCtrl.PlaySound += PlaySound;
		m_popCharcCtrl.DisplayMessage += OnDisplayMessage;
		m_popCharcCtrl.DisplayToast += DisplayToastMessage;
		m_popCharcCtrl.Confirm += Confirm;
		m_popCharcCtrl.GoResource += OnGoResource;
		m_popCharcCtrl.CostumeEnchant += OnCostumeEnchant;
		m_popCharcCtrl.CostumeEquip += OnCostumeEquip;
		m_popCharcCtrl.CostumeUnequip += OnCostumeUnequip;
		m_popCharcCtrl.CostumeVisibilityChange += OnCostumeVisibilityChange;
		m_popCharcCtrl.DisassembleCostumeTicket += OnDisassembleCostumeTicket;
		m_popCharcCtrl.DisassembleCostume += OnDisassembleCostume;
        

		// Runs after every handler is attached, so events raised while selecting the menu are
		// handled.
		m_popCharcCtrl.SelectLeftMenu(nDv);

		// PopupClear lets other code close this popup. That path does not reset m_nPopup; only
		// OnCloseCharacterPopup sets it to 0.
		PopupClear += CloseCharacterPopup;

		m_nPopup = 100 + nDv;
	}

	public void OnCloseCharacterPopup()
	{
		m_nPopup = 0;
		CloseCharacterPopup();
	}

	/// <summary>
	/// Removes each subscription made in OpenCharacterPopup. Any event added there needs a matching
	/// removal here.
	/// </summary>
	public void CloseCharacterPopup()
	{
		PopupClear -= CloseCharacterPopup;
		
		m_popCharcCtrl.CostumeEnchant -= OnCostumeEnchant;
		m_popCharcCtrl.CostumeEquip -= OnCostumeEquip;
		m_popCharcCtrl.CostumeUnequip -= OnCostumeUnequip;
		m_popCharcCtrl.CostumeVisibilityChange -= OnCostumeVisibilityChange;
		m_popCharcCtrl.DisassembleCostumeTicket -= OnDisassembleCostumeTicket;
		m_popCharcCtrl.DisassembleCostume -= OnDisassembleCostume;
		m_popCharcCtrl.GoResource -= OnGoResource;
		m_popCharcCtrl.DisplayToast -= DisplayToastMessage;
		m_popCharcCtrl.DisplayMessage -= OnDisplayMessage;
		m_popCharcCtrl.PlaySound -= PlaySound;
		m_popCharcCtrl.AcquireConstellationStep -= OnAcquireConstellationStepHandler;
		m_popCharcCtrl.AcquireConstellation -= OnAcquireConstellationHandler;
		m_popCharcCtrl.EnchantMount -= OnEnchantMountHandler;
		m_popCharcCtrl.EvolveMount -= OnEvolveMountHandler;
		m_popCharcCtrl.AcquireOrb -= OnAcquireMarble;
		m_popCharcCtrl.IdentifyGear -= OnIdentifyGear;
		m_popCharcCtrl.AcquireTradition -= OnAcquireTradition;
		m_popCharcCtrl.LevelUpSkill -= OnLevelUpSkill;
		m_popCharcCtrl.ArrangeInventory -= OnArrangeInventory;
		m_popCharcCtrl.ExtendSlots -= OnExtendSlots;
		m_popCharcCtrl.UseHeroItem -= OnUseHeroItem;
		m_popCharcCtrl.SellHeroItem -= OnSellHeroItem;
		m_popCharcCtrl.SplitHeroItem -= OnSplitHeroItem;
		m_popCharcCtrl.PutOnGear -= OnPutOnGear;
		m_popCharcCtrl.TakeOffGear -= OnTakeOffGear;
		m_popCharcCtrl.DisassembleGear -= OnDisassembleGear;
		m_popCharcCtrl.GoRefinery -= OnGoRefinery;
		m_popCharcCtrl.ChangeStats -= ChangeStats;
		m_popCharcCtrl.InitiateStats -= InitiateStats;
		m_popCharcCtrl.ChangeAutoDistribute -= SendChangeAutoDistribute;
		m_popCharcCtrl.Confirm -= Confirm;
		
		m_popCharcCtrl.transform.SetParent(null);
		Destroy(m_popCharcCtrl.transform.gameObject);
		m_popCharcCtrl = null;
        
		ToggleMainCameraTemp(true);
        
		UnloadUnusedAssets(false);
	}

	/// <summary>
	/// Expects the character popup to be open.
	/// </summary>
	public void SelectCharacterMenu(int nDv)
	{
		m_popCharcCtrl.SelectLeftMenu(nDv);
	}

	/// <summary>
	/// Uses ToggleMainCamera rather than the Temp variant the character popup uses. m_nPopup
	/// becomes 1700 while this popup is open.
	/// </summary>
	public void OpenAssignmentPopup()
	{
		Debug.Log("OpenAssignmentPopup");
		if(m_popAssignmentCtrl != null)
			return;

		ToggleMainCamera(false);
		
		GameObject objPopAssignment = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_assignment", "PanelPopupAssignment")) as GameObject;
		RectTransform rctrnfPopAssignment = objPopAssignment.GetComponent<RectTransform>();
		rctrnfPopAssignment.name = "PanelPopupAssignment";
		rctrnfPopAssignment.SetParent(m_trnfCanvas);
		rctrnfPopAssignment.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		rctrnfPopAssignment.offsetMax = new Vector2(0f, 0f);
		rctrnfPopAssignment.offsetMin = new Vector2(0f, 0f);
		rctrnfPopAssignment.localScale = new Vector3(1f, 1f, 1f);
		rctrnfPopAssignment.localEulerAngles = new Vector3(0f, 0f, 0f);
		
		SetBackground(rctrnfPopAssignment);
		
		m_popAssignmentCtrl = rctrnfPopAssignment.GetComponent<PopupAssignmentControl>();
		
		Button btncharcClose = rctrnfPopAssignment.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
		btncharcClose.onClick.RemoveAllListeners();
		btncharcClose.onClick.AddListener(PlayButtonSound);
		btncharcClose.onClick.AddListener(OnCloseAssignmentPopup);
		
		PopupClear += CloseAssignmentPopup;

		m_nPopup = 1700;
	}

	public void OnCloseAssignmentPopup()
	{
		m_nPopup = 0;
		CloseAssignmentPopup();
	}

	public void CloseAssignmentPopup()
	{
		
		// PopupClear is detached first, so a later clear does not call this method on a destroyed
		// popup.
		PopupClear -= CloseAssignmentPopup;
		
		m_popAssignmentCtrl.transform.SetParent(null);
		Destroy(m_popAssignmentCtrl.transform.gameObject);
		m_popAssignmentCtrl = null;

		ToggleMainCamera(true);
		// After the popup is gone, the assignment button and the assignment set are refreshed.
		UpdateAssignmentButton();
	    UpdateAssignSet(false);
		UnloadUnusedAssets(false);
	}

	public void SendLastTaskRewardGoldAccomplished(int[] nEntryId)
	{
		_controller.SendLastTaskRewardGoldAccomplished(nEntryId);
	}

	public void SendLastTaskRewardDiaAccomplished(int[] nEntryId)
	{
		_controller.SendLastTaskRewardDiaAccomplished(nEntryId);
	}

	/// <summary>
	/// Expects the assignment popup to be open.
	/// </summary>
	public void UpdateLastTaskRewardAccomplished()
	{
		m_popAssignmentCtrl.UpdatePastAssignment();

	}

	#endregion

	/// <summary>
	/// Each shortcut opens its popup and then picks a page. If the popup is already open, the Open
	/// call returns early and the existing popup switches pages.
	/// </summary>
	public void GotoInfiniteTop()
	{
		OpenTrainingPopup();
		m_popTrainingCtrl.DisplayMenuPage(5);
	}

	/// <summary>
	/// The quest popup receives 1 here and 2 in GoToSupressQuest.
	/// </summary>
	public void GoToDailyQuest()
	{
		OpenQuestPopup(1);
	}

	public void GoToSupressQuest()
	{
		OpenQuestPopup(2);	
	}

	public void GoToStoryDungeon()
	{
		OpenDungeonPopup();
		m_popDungeonCtrl.DisplayMenuPage(0);
	}
	
	/// <summary>
	/// Page 2 of the dungeon popup is shared by this method, GoToCursedDock, GoToSecretChamber and
	/// GoToFallenCity.
	/// </summary>
	public void GotoPartyDungeon()
	{
		OpenDungeonPopup();
		m_popDungeonCtrl.DisplayMenuPage(2);
	}
	
	public void GoToDailyDungeon()
	{
		OpenDungeonPopup();
		m_popDungeonCtrl.DisplayMenuPage(1);
	}

	public void GoToCursedDock()
	{
		OpenDungeonPopup();
		m_popDungeonCtrl.DisplayMenuPage(2);	
	}

	public void GoToSpecificTraining()
	{
		OpenTrainingPopup();
		m_popTrainingCtrl.DisplayMenuPage(2);	
	}

	public void GoToActualTraining()
	{
		OpenTrainingPopup();
		m_popTrainingCtrl.DisplayMenuPage(1);		
	}
	
	public void GoToFieldOfHonor()
	{
		OpenTrainingPopup();
		m_popTrainingCtrl.DisplayMenuPage(4);
	}

	/// <summary>
	/// Selects the same training page, 2, as GoToSpecificTraining.
	/// </summary>
	public void GoToArena()
	{
		OpenTrainingPopup();
		m_popTrainingCtrl.DisplayMenuPage(2);
	}

	public void GoToBattleField()
	{
		OpenTrainingPopup();
		m_popTrainingCtrl.DisplayMenuPage(7);
	}

	public void GoToSecretChamber()
	{
		OpenDungeonPopup();
		m_popDungeonCtrl.DisplayMenuPage(2);
	}

	public void GoToFallenCity()
	{
		OpenDungeonPopup();
		m_popDungeonCtrl.DisplayMenuPage(2);
	}

	public void GoToGouthanMine()
	{
		OpenTrainingPopup();
		m_popTrainingCtrl.DisplayMenuPage(3);
	}
	
	/// <summary>
	/// Opens the assignment popup at page 1.
	/// </summary>
	public void GoToLastTaskReward()
	{
		OpenAssignmentPopup();
		m_popAssignmentCtrl.DisplayMenuPage(1);
	}
}
