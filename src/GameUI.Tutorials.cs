/*
 * Works out which in-game notice marks, tutorials and shortcut popups to show, from the selected
 * character's progress and game data held in Config.instance. The get-way popup's event handlers
 * open other GameUI popups, and CloseGetWayPopup unsubscribes all of them. The quest tutorial runs
 * on the same pattern: OpenQuestTutorial subscribes handlers and CloseQuestTutorial removes them,
 * then destroys the panel. Several methods turn a notice mark on or off and skip SetActive when
 * its state is already correct. StartGetTime is a coroutine that polls the controller for the
 * server time every minute.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class GameUI : MonoBehaviour
{
    public void CloseGetWayPopup()
    {
        // Detaching first takes the popup out of the hierarchy at once, because Unity's Destroy
        // only runs at the end of the frame. Each removal below builds a new delegate, which still
        // matches the one added earlier because delegate equality compares target and method.
        this.m_popGetWayCtrl.transform.SetParent(null);
        UnityEngine.Object.Destroy(this.m_popGetWayCtrl.gameObject);
        this.m_popGetWayCtrl.ClosePopupEvent -= new PopupGetWayControl.ClosePopupDelegate(this.CloseCallPopup);
        this.m_popGetWayCtrl.ChargeDiaEvent -= new UnityAction<int>(this.OpenLuxuryMarketPopup);
        this.m_popGetWayCtrl.CharacterEvent -= new UnityAction<int>(this.OpenCharacterPopup);
        this.m_popGetWayCtrl.ExchangeEvent -= new UnityAction<int>(this.OpenDailyExchangeShopPopup);
        this.m_popGetWayCtrl.QuestEvent -= new UnityAction<int>(this.OpenQuestPopup);
        this.m_popGetWayCtrl.DungeonEvent -= new UnityAction<int>(this.OpenDungeonPopup);
        this.m_popGetWayCtrl.TrainingEvent -= new UnityAction<int>(this.OpenTrainingPopup);
        this.m_popGetWayCtrl.AchieveEvent -= new UnityAction(this.OpenAchieveAllPopup);
        this.m_popGetWayCtrl.AuctionEvent -= new UnityAction(this.OpenExchangeShopPopup);
        this.m_popGetWayCtrl.PetEvent -= new UnityAction(this.OpenPetPopup);
        this.m_popGetWayCtrl.GuildPointEvent -= new UnityAction(this.OpenGuildPopup);
        this.m_popGetWayCtrl.LuxuryMarketEvent -= new UnityAction<int>(this.OpenLuxuryMarketPopup);
        this.m_popGetWayCtrl.PointChangeEvent -= new UnityAction<int>(this.OpenGachaMarketPopup);
        this.m_popGetWayCtrl.MapPopupEvent -= new UnityAction(this.OpenMapPopup);
        this.m_popGetWayCtrl.CheckPopupControlEvent -= new PopupGetWayControl.CheckPopupControlDelegate(this.CheckPopupControl);
        this.m_popGetWayCtrl.ToastingEvent -= new PopupGetWayControl.ToastingDelegate(this.DisplayToastMessage);
        this.m_popGetWayCtrl.IsMenuActivateEvent -= new PopupGetWayControl.IsMenuActivate(this.IsMenuActivated);
        // Clearing the field lets the rest of GameUI see the get-way popup as closed.
        this.m_popGetWayCtrl = null;
        UnloadUnusedAssets(false);
    }

    private void OpenDailyExchangeShopPopup(int nType)
    {
        this.OpenDailyExchangeMarketPopup();
        // The page is chosen after the popup opens, so the controller field it uses is already
        // set.
        this.m_popDailyExchangeShopCtrl.DisplayMenuPage(nType);
        if (nType == 1)
        {
            this.m_popDailyExchangeShopCtrl.ChangeToggle(3);
        }
        // The popup code is built from a base plus nType, e.g. nType 1 gives 1801.
        this.m_nPopup = 1800 + nType;
    }
    private void OpenDungeonPopup(int nType)
    {
        this.OpenDungeonPopup();
        this.m_popDungeonCtrl.DisplayMenuPage(nType);
        this.m_nPopup = 1100 + nType;
    }
    public void OpenTrainingPopup(int nType)
    {
        this.OpenTrainingPopup();
        this.m_popTrainingCtrl.DisplayMenuPage(nType);
        this.m_nPopup = 1200 + nType;
    }
    public void OpenLuxuryMarketPopup(int nType)
    {
        // The index goes into a field because the parameterless overload takes no arguments, so it
        // must be set before that call.
        this.m_nLuxuryMarketPopupToggleIndex = nType;
        this.OpenLuxuryMarketPopup();
        this.m_nPopup = 700 + nType;
    }
    private void OpenGachaMarketPopup(int nType)
    {
        this.OpenGachaMarketPopup();
        this.m_popGachaShopCtrl.DisplayMenuPage(nType);
    }
    private void OpenAchieveAllPopup()
    {
        this.OpenAchievePopup(1);
    }
    /// <summary>
    /// Tells whether the popup that serves a get-way source is open: the training popup for
    /// GouthanMine, SpecialTraining and MadrigalGift, and the quest popup for SuppressionQuest and
    /// DailyQuest. Any other source gives false.
    /// </summary>
    private bool CheckPopupControl(GetWay getway)
    {
        switch (getway)
        {
            case GetWay.GouthanMine:
            case GetWay.SpecialTraining:
            case GetWay.MadrigalGift:
                if (this.m_popTrainingCtrl != null)
                {
                    return true;
                }
                return false;
            case GetWay.SuppressionQuest:
            case GetWay.DailyQuest:
                if (this.m_popQuestCtrl != null)
                {
                    return true;
                }
                return false;
            default:
                return false;
        }
    }

	private void OpenTutorial()
	{
		// Any non-zero tutorial type stops auto-questing before the tutorial takes over. Type 0
		// opens the NPC talk popup, type 1 the quest tutorial, and types 2 and 3 do nothing.
		int num = CheckTutorial();

		if (num != 0) 
		{
			InGameController.Inst.FindPlayer().playerControl.StopAutoQuest ();
		}

		switch (num) 
		{
		case 0:
			OpenNpcTalkPopup ();
			break;

		case 1:
			OpenQuestTutorial();
			break;

		case 2:
			break;

		case 3:
			break;
		}
	}
		
	/// <summary>
	/// Returns 0 when the character has no main quest or its current quest id is in none of the
	/// tutorial trigger entries, and 1 when it is in one. Most entries are one past the quest that
	/// unlocks a menu. For example, if activation 32 needs quest 40, quest 41 triggers.
	/// </summary>
	private int CheckTutorial()
	{
		int nTutorialType = 0;

		if (Config.instance.SelectedPlayCharacter.MainQuest == null) 
		{
			return nTutorialType;
		}

		int[] nTutorialArray = new int[] 
		{ 
			Config.instance.MenuActivationList.Find (ma => ma.ActivationNo == 32).RequiredMainQuestId + 1,
			72,
			Config.instance.MenuActivationList.Find (ma => ma.ActivationNo == 34).RequiredMainQuestId + 1,
			Config.instance.MenuActivationList.Find (ma => ma.ActivationNo == 6).RequiredMainQuestId + 1,
			160,
			Config.instance.MenuActivationList.Find (ma => ma.ActivationNo == 7).RequiredMainQuestId + 1 // 교환
		};

		for (int i = 0; i < nTutorialArray.Length; i++) 
		{
			if (Config.instance.SelectedPlayCharacter.MainQuestId == nTutorialArray [i]) 
			{
				// Index 5 is the exchange-shop entry. Setting the flag false here pairs with
				// CloseQuestTutorial, which sets it true again.
				if (i == 5) 
				{
					m_bIsFinishedExchangeShopTutorial = false;
				}
				nTutorialType = (nTutorialType == 2) ? 3 : 1;
			}
		}

		return nTutorialType;
	}

	private void OpenQuestTutorial()
	{
		// Only one quest tutorial panel may exist at a time, so a second call returns early.
		if (m_tutorialCtrl != null)
			return;


        Debug.Log ("PanelPopupTutorial");
        GameObject tutorial = UnityEngine.Object.Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject> ("gui_tutorial", "PanelPopupTutorial"));
		RectTransform trnfTutorial = tutorial.transform.GetComponent<RectTransform>();
		trnfTutorial.name = "PanelPopupTutorial";
		// Zero offsets make the rect fill its anchors inside Canvas2. As the first sibling it
		// draws behind Canvas2's other children.
		trnfTutorial.SetParent (GameObject.Find ("Canvas2").transform);
		trnfTutorial.anchoredPosition3D = new Vector3 (0, 0, 0);
		trnfTutorial.offsetMax = new Vector2 (0, 0);
		trnfTutorial.offsetMin = new Vector2 (0, 0);
		trnfTutorial.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		trnfTutorial.localEulerAngles = new Vector3 (0, 0, 0);
		trnfTutorial.SetAsFirstSibling ();
		m_tutorialCtrl = trnfTutorial.GetComponent<TutorialControl> ();
		m_tutorialCtrl.OpenCharacterPopupEvent += OpenCharacterPopup;
		m_tutorialCtrl.CloseCharacterPopupEvent += OnCloseCharacterPopup;
		m_tutorialCtrl.EnchantMountEvent += OnEnchantMountHandler;
		m_tutorialCtrl.SelectConstellationEvent += TutorialSelectConstellation;
		m_tutorialCtrl.AcquireConstellationEvent += OnAcquireConstellationHandler;
		m_tutorialCtrl.OpenGachaPopupEvent += OpenGachaMarketPopup;
		m_tutorialCtrl.CloseGachaPopupEvent += OnCloseGachaMarketPopup;
		m_tutorialCtrl.GachaTutorialScenarioEvent += GachaTutorialScenario;
		m_tutorialCtrl.OpenRefineryPopupEvent += OpenRefineryPopup;
		m_tutorialCtrl.CloseRefineryPopupEvent += OnCloseRefineryPopup;
		m_tutorialCtrl.ShortCutRefineryEvent += ShortCutRefinery;
		m_tutorialCtrl.EnchantGearEvent += SendEnchantGear;
		m_tutorialCtrl.ComposeGearEvent += SendComposeGear;
		// TutorialCompleteEvent has two handlers: CloseQuestTutorial is added before
		// OpenNpcTalkPopup, so the panel is torn down before the NPC talk opens.
		m_tutorialCtrl.TutorialCompleteEvent += CloseQuestTutorial;
		m_tutorialCtrl.OpenExchangeShopEvent += OpenExchangeShopPopup;
		m_tutorialCtrl.TutorialCompleteEvent += OpenNpcTalkPopup;
		m_tutorialCtrl.ToastingEvent += DisplayToastMessage;
		m_tutorialCtrl.PlaySound += PlaySound;
		// A general popup clear also closes the tutorial. CloseQuestTutorial removes this handler
		// first, so closing does not run twice.
		PopupClear += CloseQuestTutorial;
		m_tutorialCtrl.StartTutorial ();
	}

	/// <summary>
	/// Must only run while m_tutorialCtrl is set: every unsubscribe and the Destroy dereference it.
	/// </summary>
	private void CloseQuestTutorial()
	{
		PopupClear -= CloseQuestTutorial;
		m_tutorialCtrl.OpenCharacterPopupEvent -= OpenCharacterPopup;
		m_tutorialCtrl.CloseCharacterPopupEvent -= OnCloseCharacterPopup;
		m_tutorialCtrl.EnchantMountEvent -= OnEnchantMountHandler;
		m_tutorialCtrl.SelectConstellationEvent -= TutorialSelectConstellation;
		m_tutorialCtrl.AcquireConstellationEvent -= OnAcquireConstellationHandler;
		m_tutorialCtrl.OpenGachaPopupEvent -= OpenGachaMarketPopup;
		m_tutorialCtrl.CloseGachaPopupEvent -= OnCloseGachaMarketPopup;
		m_tutorialCtrl.GachaTutorialScenarioEvent -= GachaTutorialScenario;
		m_tutorialCtrl.OpenRefineryPopupEvent -= OpenRefineryPopup;
		m_tutorialCtrl.CloseRefineryPopupEvent -= OnCloseRefineryPopup;
		m_tutorialCtrl.ShortCutRefineryEvent -= ShortCutRefinery;
		m_tutorialCtrl.EnchantGearEvent -= SendEnchantGear;
		m_tutorialCtrl.ComposeGearEvent -= SendComposeGear;
		m_tutorialCtrl.TutorialCompleteEvent -= CloseQuestTutorial;
		m_tutorialCtrl.TutorialCompleteEvent -= OpenNpcTalkPopup;
		m_tutorialCtrl.OpenExchangeShopEvent -= OpenExchangeShopPopup;
		m_tutorialCtrl.ToastingEvent -= DisplayToastMessage;
		m_tutorialCtrl.PlaySound -= PlaySound;
		m_tutorialCtrl.transform.SetParent(null);
		UnityEngine.Object.Destroy(m_tutorialCtrl.gameObject);
		m_tutorialCtrl = null;
		UnloadUnusedAssets (false);

		// Finishing the tutorial that fires on the exchange menu's trigger quest marks the
		// exchange-shop tutorial as done.
		if (Config.instance.SelectedPlayCharacter.MainQuestId == Config.instance.MenuActivationList.Find (ma => ma.ActivationNo == 7).RequiredMainQuestId + 1) 
		{
			m_bIsFinishedExchangeShopTutorial = true;
		}
	}

	/// <summary>
	/// Builds a second tutorial panel that shows the first skill button and asks the player to drag
	/// it. When isOverlap is true, the quest tutorial opens once the drag is handled.
	/// </summary>
	private void OpenSkillTutorial(bool isOverlap)
	{
		CloseBottomMenu ();
		GameObject tutorial = UnityEngine.Object.Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject> ("gui_tutorial", "PanelPopupTutorial2"));
		RectTransform trnfTutorial = tutorial.transform.GetComponent<RectTransform>();
		trnfTutorial.name = "PanelPopupTutorial2";
		trnfTutorial.SetParent (GameObject.Find ("Canvas2").transform);
		trnfTutorial.anchoredPosition3D = new Vector3 (0, 0, 0);
		trnfTutorial.offsetMax = new Vector2 (0, 0);
		trnfTutorial.offsetMin = new Vector2 (0, 0);
		trnfTutorial.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		trnfTutorial.localEulerAngles = new Vector3 (0, 0, 0);
		// Copies the live skill icon so the tutorial button looks like the real one.
		trnfTutorial.Find ("ButtonSkill1/Image").GetComponent<Image> ().sprite = canvas.transform.Find ("PanelMenuRightBottom2/ButtonSkill1/Image").GetComponent<Image> ().sprite;
		trnfTutorial.Find ("ButtonSkill1/Image").GetComponent<Image> ().enabled = true;
		trnfTutorial.Find ("ImageDesc/TextDesc").GetComponent<Text> ().text = Config.instance.Dic["A02_TXT_090"];
		trnfTutorial.Find ("ButtonSkill1/ImageArrow/TextDrag").GetComponent<Text> ().text = Config.instance.Dic["A02_TXT_091"];
		PointerEventData pd = new PointerEventData (EventSystem.current);
		Transform trnfButton = trnfTutorial.Find ("ButtonSkill1");
		// The added Button makes the tutorial's skill button selectable, so the drag callback can
		// check it through the event's selectedObject.
		trnfButton.gameObject.AddComponent<Button> ();
		EventTrigger trigger = trnfTutorial.gameObject.AddComponent<EventTrigger> ();
		EventTrigger.Entry entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.Drag;
		entry.callback.AddListener ((eventData) => 
			{
				// A drag only counts while the tutorial's skill button is the selected object;
				// drags that start anywhere else on the panel are ignored.
				if (eventData.selectedObject == trnfButton.gameObject)
				{
					// m_bDown is true only while OpenSkillPopup runs, then is reset.
					m_bDown = true;
					OpenSkillPopup(1);
					Destroy (trnfTutorial.gameObject);
					m_bDown = false;
					if (isOverlap)
					{
						OpenQuestTutorial();
					}
				}
			});
		trigger.triggers.Add (entry);
	}

	/// <summary>
	/// nSkillIndex must be a valid position in the character's skill list. The skill's id is then
	/// looked up in the global HeroSkillList to read its required hero level.
	/// </summary>
	private int GetSkillRequireLevel(int nSkillIndex)
	{
		List<AccountHeroSkill> skills = Config.instance.SelectedPlayCharacter.AccountHeroSkillList;
		HeroSkill skill = Config.instance.HeroSkillList.Find (a => a.HeroSkillId == skills [nSkillIndex].HeroSkillId);
		return skill.RequiredHeroLevel;
	}

	private void TutorialSelectConstellation()
	{
		// Does nothing when the character popup is closed.
		if (m_popCharcCtrl != null)
			m_popCharcCtrl.TutorialSelectConstellation ();
	}
		
	/// <summary>
	/// Runs one step of the gacha tutorial on the open gacha shop popup: 0 pick, 1 single pick, 2
	/// flip the card into the tutorial's ImageItem, 3 close the item box, 4 switch to the third
	/// toggle, 5 withdraw the selected warehouse slots, 6 close the shop. Other phases are ignored.
	/// The shop popup must be open.
	/// </summary>
	private void GachaTutorialScenario(int nScenarioPhase)
	{
		switch (nScenarioPhase) 
		{
		case 0:
			m_popGachaShopCtrl.OnPickItem ();
			break;

		case 1:
			m_popGachaShopCtrl.OnPick1xItem ();
			break;

		case 2:
			m_popGachaShopCtrl.TurnOverCardFromOut (m_tutorialCtrl.transform.Find("ImageItem"), m_tutorialCtrl.UniqueProduct);
			break;

		case 3:
			m_popGachaShopCtrl.ClosePopupItemBox ();
			break;

		case 4:
			m_popGachaShopCtrl.transform.Find ("PopupBackground/Toggles/Toggle3").GetComponent<Toggle> ().isOn = true;
			break;

		case 5:
			SendPickWarehouseWithdrawItem (m_popGachaShopCtrl.GetSelectedInventorySlotCount (), 0);
			break;

		case 6:
			OnCloseGachaMarketPopup ();
			break;
		}
	}

	/// <summary>
	/// Needs an active quest tutorial, since m_tutorialCtrl is dereferenced without a check.
	/// </summary>
	public void UpdateGachaTutorial()
	{
		m_tutorialCtrl.UpdateGacha ();
	}

	private void CloseCallPopup(Transform trnfCallPopup)
	{
		// Invoking the close button's onClick runs the popup's own close path rather than
		// destroying it directly.
		trnfCallPopup.transform.Find ("PopupBackground/ButtonClose").GetComponent<Button> ().onClick.Invoke ();
	}

	public void Teleport(int nContinentId, Vector3 position, float fRotationY)
	{
		if (InGameController.Inst == null)
		{
			return;
		}

		// The map and training popups are closed before the flying check, so they close even when
		// the teleport is refused.
		if (m_popMapCtrl != null)
		{
			CloseMapPopup ();
		}

		if (m_popTrainingCtrl != null)
		{
			OnCloseTrainingPopup ();
		}

		// While flying, the teleport is refused with a centered toast.
		if (Config.instance.SelectedPlayCharacter.IsFlying)
		{
			DisplayToastMessage (Config.instance.Dic ["A02_TXT_122"], 0, ToastPosition.Center);
			return;
		}

		InGameController.Inst.Teleport (nContinentId, position, fRotationY);
	}

	public void DisplayEventSystemMessage(string sDescription, string sArgs)
	{
		// Hands the message to the controller.
		_controller.EventSystemMessage (sDescription, sArgs);
	}

	public void EventSystemMessage(string sSystemMessage)
	{
		// Adds the message to the on-screen system message list.
		m_systemMessageCtrl.AddMessage (sSystemMessage);
	}

	public void SetVisibleDungeonEnterable(bool bVisible)
	{
		m_trnfPanelMenuLeftTop.Find ("Grid/ButtonMenuDungeon/ContentsNoticeMark").gameObject.SetActive (bVisible);
	}

	public void SetVisibleTrainingEnterable(bool bVisible)
	{
		m_trnfPanelMenuLeftTop.Find ("Grid/ButtonMenuTraining/ContentsNoticeMark").gameObject.SetActive (bVisible);
	}

	public void UpdateDungeonNotice()
	{
		// With no main quest, the id counts as int.MaxValue, so every RequiredMainQuestId check
		// below passes.
		int nMainQuestId = (Config.instance.SelectedPlayCharacter.MainQuest == null) ? int.MaxValue : Config.instance.SelectedPlayCharacter.MainQuestId;
		bool bNoticeable = false;
		List<Continent> continents = Config.instance.ContinentList;
		for (int i = 0; i < continents.Count; i++)
		{
			List<StoryDungeon> storyDungeons = continents[i].StoryDungeonList;
			for (int j = 0; j < storyDungeons.Count; j++)
			{
				// A dungeon counts when it still has entries left (PlayCount below EnterCount) and
				// the current quest is past its required quest. For example, PlayCount 1,
				// EnterCount 3, quest 50 against required 40 turns the mark on.
				if (storyDungeons[j].PlayCount < storyDungeons[j].EnterCount)
				{
					if (nMainQuestId > storyDungeons [j].RequiredMainQuestId) 
					{
						bNoticeable = true;
					}
				}
			}
		}
		List<GoldDungeon> goldDungeons = Config.instance.GoldDungeonList;
		for (int i = 0; i < goldDungeons.Count; i++)
		{
			if (goldDungeons [i].PlayCount < goldDungeons [i].EnterCount) 
			{
				if (nMainQuestId > goldDungeons [i].RequiredMainQuestId) 
				{
					bNoticeable = true;
				}
			}
		}
		List<ExpDungeon> expDungeons = Config.instance.ExpDungeonList;
		for (int i = 0; i < expDungeons.Count; i++)
		{
			if (expDungeons [i].PlayCount < expDungeons [i].EnterCount) 
			{
				if (nMainQuestId > expDungeons [i].RequiredMainQuestId)
				{
					bNoticeable = true;
				}
			}
		}
		if (Config.instance.CursedDock.PlayCount < Config.instance.CursedDock.EnterCount) 
		{
			if (nMainQuestId > Config.instance.CursedDock.RequiredMainQuestId) 
			{
				bNoticeable = true;
			}
		}
		List<SkyDungeon> skyDungeons = Config.instance.SkyDungeonList;
		for (int i = 0; i < skyDungeons.Count; i++)
		{
			// Sky dungeons do not use play counts; they need the quest, the mount tier and enough
			// Fp to pay the entry cost.
			if (skyDungeons [i].RequiredMainQuestId < nMainQuestId &&
				skyDungeons [i].RequiredMountTier <= Config.instance.SelectedPlayCharacter.MountTierId &&
				skyDungeons [i].RequiredConsumeFp <= Config.instance.SelectedPlayCharacter.Fp) 
			{
				bNoticeable = true;
			}
		}
		// No loop breaks early, but once any dungeon qualifies the flag stays true.
		SetVisibleDungeonEnterable (bNoticeable);
    }
    public void UpdateTrainingNotice()
	{
		int nMainQuestId = Config.instance.SelectedPlayCharacter.MainQuestId;
		bool bDungeonNoticeable = false;
		bool bTrainingNoticeable = false;
		bool bAbyssTownNoticeable = false;
		bool bLunaTownNoticeable = false;
		bool bTradeSmugglingNoticeable = false;
		bool bBattleFieldNoticeable = false;
		// A full training-time pool also lights the training button, e.g. 600 stored against a
		// maximum of 600.
		bool bTrainingFullNoticeable = Config.instance.SelectedPlayCharacter.CurrentTrainingTime >= Config.instance.GameConfig.TrainingTimeMaxAmount;
		if (Config.instance.AnkouTomb.IsRealEnterAdmitted ||
			Config.instance.TradeShip.IsRealEnterAdmitted ||
			Config.instance.BossAnnihilation.IsRealEnterAdmitted ||
			Config.instance.Arena.IsRealEnterAdmitted)
		{
			bDungeonNoticeable = true;
		}
		if (Config.instance.TeamBattlefield.IsRealEnterAdmitted ||
			Config.instance.GuildBattlefield.IsRealEnterAdmitted)
		{
			bBattleFieldNoticeable = true;
		}
		if (Config.instance.GameConfig.GouthanMineMiningCount > 0 &&
			nMainQuestId > Config.instance.GouthanMine.RequiredMainQuestId)
		{
			bTrainingNoticeable = true;
		}
		if (Config.instance.SelectedPlayCharacter.AbyssTowerFloor > 0 &&
			Config.instance.SelectedPlayCharacter.AbyssTowerSweepCount == 0)
		{
			bAbyssTownNoticeable = true;
		}
		// Subscribers learn about the mission and battlefield states before the training popup's
		// own marks are set below.
		if (OnMissionNoticeUpdated != null)
		{
			OnMissionNoticeUpdated (bDungeonNoticeable, bTrainingNoticeable);
		}
		if (OnBattleFieldNoticeUpdated != null)
		{
			OnBattleFieldNoticeUpdated (bBattleFieldNoticeable);
		}
		Fame fame = Config.instance.FameList.Find (fame1 => fame1.FameId == Config.instance.SelectedPlayCharacter.FameId);
		bool bFameMarkVisible = false;
		if (IsMenuActivated (8))
		{
			// With no current fame, any fame whose point cost is within reach shows the mark. With
			// a current fame, only a higher FameId within reach counts, e.g. FamePoint 500,
			// current id 2, and id 3 costing 400 turns it on.
			if (fame == null) 
			{
				for (int i = 0; i < Config.instance.FameList.Count; i++) {
					if (Config.instance.FameList [i].Point <= Config.instance.SelectedPlayCharacter.FamePoint) {
						bFameMarkVisible = true;
						break;
					}
				}
			} 
			else 
			{
				for (int i = 0; i < Config.instance.FameList.Count; i++) {
					if (Config.instance.FameList [i].Point <= Config.instance.SelectedPlayCharacter.FamePoint &&
					    Config.instance.FameList[i].FameId > fame.FameId) {
						bFameMarkVisible = true;
						break;
					}
				}
			}
		}
		if (IsMenuActivated (8))
		{
			if (Config.instance.SelectedPlayCharacter.CurrentFieldOfHonorRankingRewardRemainTime <= 0) 
			{
				bLunaTownNoticeable = true;
			}
		}
		for (int i = 0; i < Config.instance.ContinentList.Count; i++)
		{
			Continent continent = Config.instance.ContinentList [i];
			// One spawned continent is enough to mark trade smuggling.
			if (continent.IsSpawned)
			{
				bTradeSmugglingNoticeable = true;
				break;
			}
		}

        // Marks inside the training popup are updated only while it is open. The main training
        // button below is updated regardless.
        if (this.m_popTrainingCtrl != null)
        {
            this.m_popTrainingCtrl.SetMarkButtonMenu(bFameMarkVisible, 4, 0);
            this.m_popTrainingCtrl.SetMarkButtonMenu(bLunaTownNoticeable, 4, 3);
            this.m_popTrainingCtrl.SetMarkButtonMenu(bAbyssTownNoticeable, 5, -1);
            this.m_popTrainingCtrl.SetMark((bFameMarkVisible || bLunaTownNoticeable), 4);
            this.m_popTrainingCtrl.SetMark(bAbyssTownNoticeable, 5);
            this.m_popTrainingCtrl.SetMark(bTradeSmugglingNoticeable, 6);
            this.m_popTrainingCtrl.SetMark(bBattleFieldNoticeable, 7);
        }
        // The main training button lights up if any of the individual states is true.
        SetVisibleTrainingEnterable (bDungeonNoticeable || bTrainingNoticeable || bAbyssTownNoticeable || bTrainingFullNoticeable ||
			bFameMarkVisible || bLunaTownNoticeable || bTradeSmugglingNoticeable || bBattleFieldNoticeable);
	}
		
	/// <summary>
	/// Runs until the coroutine is stopped, asking for the server time every 60 seconds; the first
	/// request goes out after the first wait.
	/// </summary>
	private IEnumerator StartGetTime()
	{
		while (true)
		{
			yield return new WaitForSeconds (60.0f);
			SendGetTime ();
		}
	}

	public void SendGetTime()
	{
		_controller.SendGetTime ();
	}

	public void UpdateGetTime()
	{
		// Stores the local realtimeSinceStartup reading with the latest time update, then logs the
		// config's computed server time.
		Config.instance.GameConfig.RealtimeSinceStartup = Time.realtimeSinceStartup;
		Debug.Log ("Current Time : " + Config.instance.GameConfig.GetCurrentServerTime ());
	}

	public void TurnPostButton(bool bVisible)
	{
		GameObject goContentsNotice = m_trnfPanelRight.Find ("ImageSubMenu/ButtonMenuPost/ContentsNoticeMark").gameObject;
		// SetActive is called only when the state actually changes.
		if (goContentsNotice.activeSelf != bVisible)
		{
			goContentsNotice.SetActive (bVisible);
		}
	}

	private void TurnCharacterButton(bool bVisible)
	{
		GameObject goContentsNotice = m_trnfPanelMenuBottom.Find ("Grid/ButtonMenuCharacter/Menu/ContentsNoticeMark").gameObject;
		if (goContentsNotice.activeSelf != bVisible)
		{
			goContentsNotice.SetActive (bVisible);
		}
        // The state is recorded in _isShowingNotice, indexed by the enum value, even when the mark
        // was already correct.
        _isShowingNotice[Convert.ToInt32(ContentsNotice.Character)] = bVisible;
    }

	public void TurnIllustButton(bool bVisible)
	{
		GameObject goContentsNotice = m_trnfPanelMenuBottom.Find ("Grid/ButtonMenuIllust/Menu/ContentsNoticeMark").gameObject;
		if (goContentsNotice.activeSelf != bVisible)
		{
			goContentsNotice.SetActive (bVisible);
		}
        _isShowingNotice[Convert.ToInt32(ContentsNotice.Illust)] = bVisible;
    }

    private void TurnBottomGridButton(ContentsNotice noticeTarget, bool bVisible)
    {
        string target = _noticeButtonName[Convert.ToInt32(noticeTarget)];
        GameObject goContensNotice = null;
        // An empty or missing button name ends the call without touching _isShowingNotice.
        if (string.IsNullOrEmpty(target)) return;

        goContensNotice = this.m_trnfPanelMenuBottom.Find("Grid/" + target + "/Menu/ContentsNoticeMark").gameObject;
        if (goContensNotice.activeSelf != bVisible)
        {
            goContensNotice.SetActive(bVisible);
        }
        _isShowingNotice[Convert.ToInt32(noticeTarget)] = bVisible;
    }

    public void UpdateIllustButton()
    {
        bool bNoticeable = false;
        for (int i = 0; i < Config.instance.ContinentList.Count; i++)
        {
            Continent continent = Config.instance.ContinentList[i];
            // Index 0 is skipped. Only continents up to the opened one count, and one collectible
            // essence is enough: the player holds the item and the book entry is not yet full.
            if (i > 0 && continent.ContinentId <= Config.instance.SelectedPlayCharacter.OpenedContinentId) 
            {
                for (int j = 0; j < continent.MonsterBookList.Count; j++)
                {
                    int nItemCount = Config.instance.SelectedPlayCharacter.GetInventoryItemCount (continent.MonsterBookList [j].EssenceItemId);
                    if (nItemCount > 0 && continent.MonsterBookList [j].Count < continent.MonsterBookList [j].EssenceCount) 
                    {
                        bNoticeable = true;
                        // This break only leaves the inner loop; later continents are still
                        // scanned, though the flag cannot go back to false.
                        break;
                    }
                }
            }
        }
        // The menu is found by its localized title. Until the quest passes its unlock quest, the
        // mark is left as it is.
        if (Config.instance.SelectedPlayCharacter.MainQuestId > Config.instance.MenuActivationList.Find (match => match.Title == Config.instance.Dic ["TITLEOPEN_NAME_0036"]).RequiredMainQuestId)
        {
            TurnIllustButton (bNoticeable);
        }
    }
}
