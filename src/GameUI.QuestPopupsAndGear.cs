/*
 * Opens and closes the quest-side popups (quest list, NPC talk, dungeon talk, quest reward, item
 * info), reopens a popup from a saved numeric code, and handles the client side of stat and gear
 * changes. Each Open method instantiates a bundle prefab, stretches it over a canvas and stores
 * its control in a field that also blocks a second copy. It subscribes its Close method to
 * PopupClear. The matching Close method unsubscribes, destroys the object, nulls the field and
 * unloads unused assets. Stat and gear actions save the current battle power and send a request
 * through _controller, and the Update methods later refresh the UI and toast the power difference.
 * m_nPopup holds the open popup as a hundreds code plus a page (800 + type for quests), which
 * RecoveryPopup decodes.
 */
using System;
using System.Collections.Generic;

using ClientCommon.PacketData;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using Random = UnityEngine.Random;

#pragma warning disable 0665

public partial class GameUI : MonoBehaviour {

	/// <summary>
	/// The type argument is both the page given to DisplaySetPage and the offset added to 800 for
	/// m_nPopup, so type 2 stores 802 and RecoveryPopup later calls OpenQuestPopup(2).
	/// </summary>
	public void OpenQuestPopup(int type = 0) {
		if(m_popQuestCtrl != null) return;	// 마법력 부족 팝업을 날 메뉴를 누르면 팝업을 여는 곳이 두 곳이라 중복에러 방지

		UnityEngine.Debug.Log ("OpenQuestPopup");

		// The main camera is switched off while this popup is open, and CloseQuestPopup switches
		// it back on.
		ToggleMainCamera(false);

		GameObject goPanelPopup = UnityEngine.Object.Instantiate(
						Config.instance.LoadBundleAsset<GameObject>( "gui_quests", "PanelPopupQuest" ) );
		RectTransform rectTrnfPanelPopup = goPanelPopup.transform.GetComponent<RectTransform>();
		rectTrnfPanelPopup.name = "PanelPopupQuest";	
		rectTrnfPanelPopup.SetParent(m_trnfCanvas);
		// SetParent keeps the world transform by default, so position, both offsets, scale and
		// rotation are reset here to make the rect match its anchors inside the canvas.
		rectTrnfPanelPopup.anchoredPosition3D = new Vector3(0, 0, 0);
		rectTrnfPanelPopup.offsetMax = new Vector2(0, 0);
		rectTrnfPanelPopup.offsetMin = new Vector2(0, 0);
		rectTrnfPanelPopup.localScale = new Vector3(1f, 1f, 1f);
		rectTrnfPanelPopup.localEulerAngles = new Vector3(0f, 0f, 0f);
		SetBackground(rectTrnfPanelPopup);

		m_popQuestCtrl = rectTrnfPanelPopup.GetComponent<PopupQuestControl>();
		Button closeButton = rectTrnfPanelPopup.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
		// RemoveAllListeners drops only listeners added at runtime, so reopening does not stack
		// duplicate handlers on the close button.
		closeButton.onClick.RemoveAllListeners();
		closeButton.onClick.AddListener(PlayButtonSound);
		closeButton.onClick.AddListener(OnCloseQuestPopup);

		// Subscribing to PopupClear lets a global clear close this popup too, and CloseQuestPopup
		// removes the handler again so it fires at most once per open popup.
		PopupClear += OnCloseQuestPopup;
		m_popQuestCtrl.SetPopupPageEvent += SetPopupPage;

		m_nPopup = 800 + type;

		m_popQuestCtrl.DisplaySetPage(type);

	}
		

	/// <summary>
	/// Removes one queued sub-quest type, and only while a popup code is recorded. After
	/// OnCloseQuestPopup has set m_nPopup to 0, the queue is left as it is.
	/// </summary>
	public void RemoveQuestPopup( int type ){
		UnityEngine.Debug.Log("RemoveQuestPopup : " + (EnSubQuestType)type);

		if(m_nPopup == 0) return;	// 설정값 사용시 기본 퀘스트창이 강제로 열려서 문제가 발생함

		if(m_listSubQuestQueue.Count > 0){
			// List.Remove drops only the first matching entry, so if a type was queued twice, one
			// copy stays in the queue.
			m_listSubQuestQueue.Remove( (EnSubQuestType)type );
		}


	}


    /// <summary>
    /// Works as a first-in, first-out queue: it returns the oldest queued type as an int and
    /// removes it, or returns 0 when the queue is empty.
    /// </summary>
    public int DeQueueQuestPopup() {
		UnityEngine.Debug.Log ("DeQueueQuestPopup");
        if (m_listSubQuestQueue.Count > 0) {
            EnSubQuestType type = m_listSubQuestQueue[0];
            m_listSubQuestQueue.RemoveAt(0);
            return (int)type;
        }
        return 0;
    }

	/// <summary>
	/// Clearing m_nPopup first means RecoveryPopup will not reopen the quest popup. Calling
	/// CloseQuestPopup alone keeps the code, so the popup can be restored later.
	/// </summary>
	public void OnCloseQuestPopup() {
		m_nPopup = 0;
		CloseQuestPopup();
	}

	public void CloseQuestPopup() {

		// Requires the quest popup to be open, because m_popQuestCtrl is used without a null
		// check. Both handlers are removed before the object is destroyed.
		PopupClear -= OnCloseQuestPopup;
		m_popQuestCtrl.SetPopupPageEvent -= SetPopupPage;

		// Destroy takes effect only at the end of the frame, so the panel is detached first and no
		// longer appears under the canvas for the rest of this frame.
		m_popQuestCtrl.transform.SetParent(null);
		Destroy(m_popQuestCtrl.transform.gameObject);
		m_popQuestCtrl = null;

		ToggleMainCamera(true);
		// 메모리 관리
		UnloadUnusedAssets (false);

	}
        

    /// <summary>
    /// With no main quest nothing happens. With an empty dialogue list no popup opens: the
    /// auto-quest setting runs DoQuest1, and otherwise, when Tradition is 0, the player may move
    /// again and the quest arrow is shown.
    /// </summary>
    public void OpenNpcTalkPopup() {
        if (Config.instance.SelectedPlayCharacter.MainQuest == null) {
            return;
        }

        if (Config.instance.SelectedPlayCharacter.MainQuest.MainQuestDialogueList.Count == 0) {
            if (Config.instance.GameConfig.AutoQuestBaseSetting) {
                DoQuest1();
            } else if (!Config.instance.GameConfig.AutoQuestBaseSetting && Config.instance.SelectedPlayCharacter.Tradition == 0) {
                IsMovable = true;
                SetVisibleMainQuestArrow(true);
            }
            return;
        }
			
        if (m_popNpcTalkCtrl != null) {
            return;
        }

        // Player movement stays blocked while the talk popup is open, and CloseNpcTalkPopup sets
        // IsMovable back to true.
        IsMovable = false;
        GameObject goPanelPopup = UnityEngine.Object.Instantiate(
                        Config.instance.LoadBundleAsset<GameObject>("popup", "PanelPopupNpcTalk"));
        RectTransform rectTrnfPanelPopup = goPanelPopup.transform.GetComponent<RectTransform>();
        rectTrnfPanelPopup.name = "PanelPopupNpcTalk";	
        rectTrnfPanelPopup.SetParent(m_trnfCanvas);
        rectTrnfPanelPopup.anchoredPosition3D = new Vector3(0, 0, 0);
        rectTrnfPanelPopup.offsetMax = new Vector3(0, 0);
        rectTrnfPanelPopup.offsetMin = new Vector2(0, 0);
        rectTrnfPanelPopup.localScale = new Vector3(1f, 1f, 1f);
        rectTrnfPanelPopup.localEulerAngles = new Vector3(0f, 0f, 0f);

        m_popNpcTalkCtrl = rectTrnfPanelPopup.GetComponent<PopupNpcTalkControl>();
        // Only the click sound is added to the next button here. The popup is torn down through
        // CloseNpcTalkPopup, which is also reached through PopupClear.
        Button closeButton = rectTrnfPanelPopup.transform.Find("PopupBackground/ButtonNext").GetComponent<Button>();
        closeButton.onClick.RemoveAllListeners();
        closeButton.onClick.AddListener(PlayButtonSound);

        PopupClear += CloseNpcTalkPopup;

    }

    public void CloseNpcTalkPopup() {
        IsMovable = true;
        PopupClear -= CloseNpcTalkPopup;

        m_popNpcTalkCtrl.transform.SetParent(null);
        Destroy(m_popNpcTalkCtrl.gameObject);
        m_popNpcTalkCtrl = null;

        // 메모리 관리
        UnloadUnusedAssets(false);
    }


    /// <summary>
    /// The talk scripts are handed to the control's StartTalk after the panel is placed on the main
    /// canvas. A second call while the popup is open is ignored.
    /// </summary>
    public void OpenDungeonTalkPopup(TalkScriptElement[] scripts) {
        if (m_popDungeonTalkCtrl != null) {
            return;
        }

        Transform trnfDungeonTalk = UnityEngine.Object.Instantiate(
                        Config.instance.LoadBundleAsset<GameObject>("popup", "PanelPopupDungeonTalk")).transform;
        if (trnfDungeonTalk == null) {
            UnityEngine.Debug.Log ("OpenDungeonTalkPopup::trnfDungeonTalk is null.");
        }
        trnfDungeonTalk.SetParent(m_trnfCanvas);
        trnfDungeonTalk.transform.position = Vector3.zero;
        trnfDungeonTalk.transform.localScale = Vector3.one;

        RectTransform rectTrnfPanelPopup = trnfDungeonTalk.GetComponent<RectTransform>();
        rectTrnfPanelPopup.name = "PanelPopupNpcTalk";	
        rectTrnfPanelPopup.SetParent(m_trnfCanvas);
        rectTrnfPanelPopup.anchoredPosition3D = new Vector3(0, 0, 0);
        rectTrnfPanelPopup.offsetMax = new Vector3(0, 0);
        rectTrnfPanelPopup.offsetMin = new Vector2(0, 0);
        rectTrnfPanelPopup.localScale = new Vector3(1f, 1f, 1f);
        rectTrnfPanelPopup.localEulerAngles = new Vector3(0f, 0f, 0f);

        m_popDungeonTalkCtrl = trnfDungeonTalk.GetComponent<PopupDungeonTalkControl>();
        m_popDungeonTalkCtrl.StartTalk(scripts);
        Button closeButton = trnfDungeonTalk.transform.Find("PopupBackground/ButtonNext").GetComponent<Button>();
        closeButton.onClick.RemoveAllListeners();
        closeButton.onClick.AddListener(PlayButtonSound);

        PopupClear += CloseDungeonTalkPopup;
        IsMovable = false;
    }

    /// <summary>
    /// After the dungeon talk is torn down, the dungeon tutorial is started. When the auto-battle
    /// setting is on, the selected character's IsTeleport flag is also set.
    /// </summary>
    public void CloseDungeonTalkPopup() {
        IsMovable = true;
        PopupClear -= CloseDungeonTalkPopup;

        m_popDungeonTalkCtrl.transform.SetParent(null);
        Destroy(m_popDungeonTalkCtrl.gameObject);
        m_popDungeonTalkCtrl = null;

        // 메모리 관리
        UnloadUnusedAssets(false);



        m_DungeonUI.StartTutorial();

		if(Config.instance.GameConfig.AutoBattleBaseSetting){			
			Config.instance.SelectedPlayCharacter.IsTeleport = true;	
		}
    }

    /// <summary>
    /// The reward popup goes on m_trnfCanvas2 rather than m_trnfCanvas. The control's PlaySound
    /// event is forwarded to this class's PlaySound until CloseQuestRewardPopup removes it.
    /// </summary>
    public void OpenQuestRewardPopup(string npcName) {
        if (m_popQuestRewardCtrl != null) {
            return;
        }

		UnityEngine.Debug.Log ("OpenQuestRewardPopup");

        IsMovable = false;
        GameObject goPanelPopup = UnityEngine.Object.Instantiate(
                        Config.instance.LoadBundleAsset<GameObject>("popup", "PanelPopupQuestReward"));
        RectTransform rectTrnfPanelPopup = goPanelPopup.transform.GetComponent<RectTransform>();
        rectTrnfPanelPopup.name = "PanelPopupQuestReward";	
        rectTrnfPanelPopup.SetParent(m_trnfCanvas2);
        rectTrnfPanelPopup.anchoredPosition3D = new Vector3(0, 0, 0);
        rectTrnfPanelPopup.offsetMax = new Vector3(0, 0);
        rectTrnfPanelPopup.offsetMin = new Vector2(0, 0);
        rectTrnfPanelPopup.localScale = new Vector3(1f, 1f, 1f);
        rectTrnfPanelPopup.localEulerAngles = new Vector3(0f, 0f, 0f);

        m_popQuestRewardCtrl = rectTrnfPanelPopup.GetComponent<PopupQuestRewardControl>();
        m_popQuestRewardCtrl.PlaySound += PlaySound;
        Button getRewardButton = rectTrnfPanelPopup.transform.Find("PopupBackground/ButtonGetReward").GetComponent<Button>();
        getRewardButton.onClick.RemoveAllListeners();
        getRewardButton.onClick.AddListener(PlayButtonSound);
        m_popQuestRewardCtrl.SetNpcName(npcName);

        PopupClear += CloseQuestRewardPopup;

        // An open get-way popup is closed, but only when it belongs to the daily quest.
        if (m_popGetWayCtrl != null && CheckPopupControl(GetWay.DailyQuest)) m_popGetWayCtrl.CloseCallPopup();
    }

    public void CloseQuestRewardPopup() {
        IsMovable = true;
        PopupClear -= CloseQuestRewardPopup;

        // This undoes the PlaySound subscription made in OpenQuestRewardPopup, before the control
        // is destroyed.
        m_popQuestRewardCtrl.PlaySound -= PlaySound;
        m_popQuestRewardCtrl.transform.SetParent(null);
        Destroy(m_popQuestRewardCtrl.gameObject);
        m_popQuestRewardCtrl = null;

        // 메모리 관리
        UnloadUnusedAssets(false);
    }


	/// <summary>
	/// Reopens the popup recorded in m_nPopup. A code of 0 or less, or one that no case lists (for
	/// example 102 or 1500), does nothing.
	/// </summary>
	public void RecoveryPopup() {
		if (0 < m_nPopup) {
			// The page is the last two digits: 1402 gives 2 for OpenGachaMarketPopup, 1941 gives
			// 41 for ShortCutRefinery, and 2320 gives 20 for ShortCutGuild.
			int pageNumber = m_nPopup % 100;

			// Several cases call openers that take no page, such as friends, ranking and pets, so
			// those popups reopen at their default page whatever the stored page was.
			switch (m_nPopup) {
			case 100:
			case 101:
			case 103:
			case 104:
			case 105:
			case 106:
				OpenCharacterPopup (pageNumber);
				break;
			case 200:
			case 201:
				OpenAchievePopup (pageNumber);
				break;
			case 300:
				OpenHonorPopup ();
				break;
			case 400:
			case 401:
				OpenFriendsPopup ();
				break;
			case 500:
			case 501:
			case 502:
			case 503:
			case 504:
				OpenRankingPopup ();
				break;
			case 600:
				OpenIllustedPopup ();
				break;
			case 610:
				OpenExchangeEssencePopup ();
				break;
			case 700:
			case 701:
			case 702:
			case 703:
			case 704:
				OpenLuxuryMarketPopup (pageNumber);
				break;
			case 800:
			case 801:
			case 802:
				OpenQuestPopup (pageNumber);
				break;
			case 900:
			case 901:
				OpenPetPopup ();
				break;
			case 1000:
				OpenGameSettingPopup ();
				break;
			case 1100:
			case 1101:
			case 1102:
				OpenDungeonPopup (pageNumber);
				break;
			case 1200:
			case 1201:
			case 1202:
			case 1203:
			case 1204:
			case 1205:
				OpenTrainingPopup (pageNumber);
				break;
			case 1300:
			case 1301:
			case 1302:
				OpenExchangeShopPopup ();
				break;
			case 1400:
			case 1401:
			case 1402:
				OpenGachaMarketPopup (pageNumber);
				break;
			case 1502:
			case 1503:
			case 1504:
			case 1505:
			case 1506:
				OpenRewardsPopup (pageNumber);
				break;
			case 1600:
			case 1601:
				OpenGrowthPopup ();
				break;
			case 1700:
			case 1701:
				OpenAssignmentPopup ();
				break;
			case 1800:
			case 1801:
				OpenDailyExchangeShopPopup (pageNumber);
				break;
			case 1900:
				OpenRefineryPopup ();
				break;
			// The refinery page numbers 11 to 44 here are the same values that OnGoRefinery passes
			// to ShortCutRefinery as nDv.
			case 1941:
			case 1942:
			case 1943:
			case 1944:
			case 1911:
			case 1912:
			case 1913:
			case 1921:
			case 1922:
			case 1931:
			case 1932:
				ShortCutRefinery (pageNumber, string.Empty);
				break;
			// Both variety market codes reopen page 2, whatever the stored page was.
			case 2100:
			case 2101:
				OpenVarietyMarketPopup (2);
				break;
			case 2200:
				OpenGuildPopup ();
				break;
			case 2300:
			case 2310:
			case 2320:
			case 2330:
			case 2340:
				ShortCutGuild (pageNumber);
				break;
			case 2500:
				OpenChatPopup ();
				break;
			}
		}
	}


	/// <summary>
	/// The arguments are checked in this order: gear first, then pet, then a plain item shown with
	/// itemCount. A gear argument wins even when a pet is also given.
	/// </summary>
	public void OpenQuestEqmtInfoPopup(int itemId, int itemCount, GearInstance gearIns, PetInstance petIns = null) {
        if (m_popQuestEqmtInfoCtrl != null) {
            return;
        }

        GameObject goPanelPopup = UnityEngine.Object.Instantiate(
                        Config.instance.LoadBundleAsset<GameObject>("popup", "PanelPopupQuestEquipment"));
        RectTransform rectTrnfPanelPopup = goPanelPopup.transform.GetComponent<RectTransform>();
        rectTrnfPanelPopup.name = "PanelPopupQuestEquipment";	
        rectTrnfPanelPopup.SetParent(m_trnfCanvas2);
        rectTrnfPanelPopup.anchoredPosition3D = new Vector3(0, 0, 0);
        rectTrnfPanelPopup.offsetMax = new Vector3(0, 0);
        rectTrnfPanelPopup.offsetMin = new Vector2(0, 0);
        rectTrnfPanelPopup.localScale = new Vector3(1f, 1f, 1f);
        rectTrnfPanelPopup.localEulerAngles = new Vector3(0f, 0f, 0f);

        m_popQuestEqmtInfoCtrl = rectTrnfPanelPopup.GetComponent<PopupQuestEqmtControl>();

		if (gearIns != null) {
			m_popQuestEqmtInfoCtrl.DisplayHeroGearInfo( itemId, gearIns );
		} else if (petIns != null) {
			m_popQuestEqmtInfoCtrl.DIsplayHeroPetInfo (itemId, petIns);
		} else {
			m_popQuestEqmtInfoCtrl.DisplayHeroItemInfo( itemId, itemCount );
		}

		// The prefab has a separate close button for each display variant. All three are wired to
		// the same sound and close handler, so the same close path runs whichever variant is
		// visible.
		Button closeButton = rectTrnfPanelPopup.transform.Find("EquipmentInfo/ImageEquipmentInfo/ButtonClose").GetComponent<Button>();
		closeButton.onClick.RemoveAllListeners();
		closeButton.onClick.AddListener(PlayButtonSound);
		closeButton.onClick.AddListener(CloseQuestEqmtInfoPopup);

		Button itemInfoButton = rectTrnfPanelPopup.transform.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button>();
		itemInfoButton.onClick.RemoveAllListeners();
		itemInfoButton.onClick.AddListener(PlayButtonSound);
		itemInfoButton.onClick.AddListener(CloseQuestEqmtInfoPopup);

		Button petInfoButton = rectTrnfPanelPopup.transform.Find("PopupPetInfo/BasicOption/ButtonClose").GetComponent<Button>();
		petInfoButton.onClick.RemoveAllListeners();
		petInfoButton.onClick.AddListener(PlayButtonSound);
		petInfoButton.onClick.AddListener(CloseQuestEqmtInfoPopup);

		PopupClear += CloseQuestEqmtInfoPopup;
	}

	/// <summary>
	/// Unlike the other Close methods, this one does nothing more than unsubscribe when no info
	/// popup is open, so a second call does no harm.
	/// </summary>
	public void CloseQuestEqmtInfoPopup() {

		PopupClear -= CloseQuestEqmtInfoPopup;


		if (m_popQuestEqmtInfoCtrl != null) {
			m_popQuestEqmtInfoCtrl.transform.SetParent(null);
			Destroy(m_popQuestEqmtInfoCtrl.gameObject);
			m_popQuestEqmtInfoCtrl = null;
			UnloadUnusedAssets (false);
		}

	}



    /// <summary>
    /// Stores the baseline battle power that DisplayBattlePower compares against. Each request
    /// below calls it before sending.
    /// </summary>
    public void SaveCurrentBattlePower() {
        m_nOldBattlePower = Config.instance.SelectedPlayCharacter.BattlePower;
    }

    /// <summary>
    /// The power is recomputed before comparing. For example, old 1200 and new 1350 toasts "150",
    /// and a drop to 1150 toasts "-50".
    /// </summary>
    public void DisplayBattlePower() {
        Config.instance.SelectedPlayCharacter.UpdateBattlePower();
        int newBattlePower = Config.instance.SelectedPlayCharacter.BattlePower;
        int changedPower = newBattlePower - m_nOldBattlePower;

        // 전투력 변동 없으면 PASS
        if (changedPower == 0) {
            return;
        }

        DisplayToastMessage(changedPower.ToString(), 5, ToastPosition.BattlePower);
        // The baseline is reset after a toast, so an immediate second call finds no change and
        // shows nothing.
        SaveCurrentBattlePower();
    }



    /// <summary>
    /// The baseline is saved before the request is sent, so the later DisplayBattlePower call in
    /// UpdateStatAutoDistribution shows only the change this request caused.
    /// </summary>
    private void SendChangeAutoDistribute(bool bAuto) {

        SaveCurrentBattlePower();

        _controller.SendSetStatAutoDistribution( bAuto );		

	}


	/// <summary>
	/// Requires the character popup to be open, because m_popCharcCtrl is used without a null
	/// check.
	/// </summary>
	public void UpdateStatAutoDistribution() {
		DisplayBattlePower();
		SetBattlePower();
		SetHP();
		SetFP();

		m_popCharcCtrl.UpdateStatAutoDistribution();

	}

	/// <summary>
	/// When the tradition's reset cost is above the character's Dia, the get-way popup opens with
	/// OnCloseCharacterPopup as its callback and no request is sent. The character's tradition must
	/// be in TraditionList, or Find returns null.
	/// </summary>
	private void InitiateStats() {
        Tradition tradition = Config.instance.TraditionList.Find(a => a.TraditionId == Config.instance.SelectedPlayCharacter.Tradition);
        if (tradition.StatPointResetUnOwnDia > Config.instance.SelectedPlayCharacter.Dia) {
            OpenGetWayPopup(ShortageItem.Dia, OnCloseCharacterPopup);
            return;
        }

        SaveCurrentBattlePower();
		_controller.SendInitStat();

	}

	/// <summary>
	/// The hero skills are refreshed before the battle power is read. Like
	/// UpdateStatAutoDistribution, this requires the character popup to be open.
	/// </summary>
	public void UpdateStats() {
		
		UpdateHeroSkills ();

		DisplayBattlePower();
		SetBattlePower();
		SetHP();
		SetFP();

		m_popCharcCtrl.UpdateStats();
	}
		

	private void ChangeStats(int nStrength, int nAgility, int nStemian, int nIntelligence) {

        SaveCurrentBattlePower();

        _controller.SendSetStat(nStrength, nAgility, nStemian, nIntelligence);

	}


	/// <summary>
	/// The baseline is saved first, so UpdateEquipGear can toast the power change this equip
	/// causes.
	/// </summary>
	private void OnPutOnGear(int nSlotId, string sAccountHeroGearId) {
		SaveCurrentBattlePower();

		UnityEngine.Debug.Log ("OnPutOnGear:" + nSlotId + ":" + sAccountHeroGearId);
		_controller.SendEquipGear(nSlotId, sAccountHeroGearId);
	}

	/// <summary>
	/// The set buff is recalculated with toasts for its changes, and then the stats are refreshed.
	/// If the character popup is open, the popup applies the change and reopens the gear view only
	/// when m_bEqmtQst is set, which is then cleared. If it is closed, the player model is updated
	/// at once and the gear popup opens.
	/// </summary>
	public void UpdateEquipGear(int nEquipSlotId, bool bRemoveShield, int nRemoveSlotNo, int[] nAddSlots) {

        Config.instance.SelectedPlayCharacter.UpdateSetBuff(DisplayToastMessage, false);
        DisplayBattlePower();
		SetBattlePower();
		UpdateHeroSkills();
        UpdateSkillPopup();
        
        SetHP();
		SetFP();



		if (m_popCharcCtrl != null) {
			// 캐릭터창이 있으면 캐릭터창에서 업데이트하도록 함.
			m_popCharcCtrl.UpdateEquipGear( nEquipSlotId, bRemoveShield, nRemoveSlotNo, nAddSlots);

			// 현재 장착중인 도구 그룹에 늘어난 칸수 정보 넣기 (00268)
			m_popCharcCtrl.UpdateCurrentDiaplay();

			if (m_bEqmtQst) {
				OpenGearPopup();
				m_bEqmtQst = false;
			}
		} else {
			// 없으면 게임캐릭터에게 즉시 반영 
			UpdatePlayerGears( nEquipSlotId, bRemoveShield, nRemoveSlotNo, nAddSlots );

			// 캐릭터창으로 설정
			OpenGearPopup();
		}

		// The move speed is refreshed for the local hero after every equip, whichever branch ran
		// above.
		PlayerControl control = InGameController.Inst.FindHero( InGameController.Inst.PlayerId ).GetComponent<PlayerControl> ();
		//묶인장비만 있을때 전대가 줄어드는 에러 수정.
		control.RefreshMoveSpeed ();
	}

	public void UpdatePlayerGears( int nEquipSlotId, bool bRemoveShield, int nRemoveSlotNo, int[] nAddSlots) {
		UpdatePlayerGear(nEquipSlotId);
		// Slot 7 is also redrawn when the equip removed a shield.
		if (bRemoveShield) UpdatePlayerGear(7);
	}


	// 장착/해제에 따라 즉시 착용상태를 변경하도록
	public void UpdatePlayerGear(int nSlotId) {
		// Looks up the scene object named "Player" for each call. An empty slot is sent as gear id
		// 0 with enchant level 0.
		GameObject player  = GameObject.Find ("Player");
		SwitchEquipment switchEquipment = null;
		switchEquipment = player.GetComponent <SwitchEquipment> ();

		EquippedHeroGear hgear =  Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(a => a.SlotId == nSlotId);

		if (hgear == null) {
			switchEquipment.ChangeEquipment (nSlotId, 0, 0);
		} else {
			switchEquipment.ChangeEquipment (nSlotId, hgear.HeroGear.GearId, hgear.HeroGear.EnchantLevel);
		}
	}


	/// <summary>
	/// Rebuilds the whole look: the mount first, then either the costume, when its id is above 0
	/// and it is visible, or a reset to the base character with the costume removed and each
	/// equipped gear applied slot by slot.
	/// </summary>
	public void UpdatePlayerAllGear() {
		GameObject player  = GameObject.Find ("Player");
		SwitchEquipment switchEquipment = null;
		switchEquipment = player.GetComponent <SwitchEquipment> ();


		//탈것
		switchEquipment.SetBroom(false, Config.instance.SelectedPlayCharacter.MountTierId);


		if (Config.instance.SelectedPlayCharacter.CostumeId > 0 && Config.instance.SelectedPlayCharacter.CostumeVisible) {
			switchEquipment.SetCharacterIdx (Config.instance.SelectedPlayCharacter.CharacterId);
			switchEquipment.SetCostume (Config.instance.SelectedPlayCharacter.CostumeId, Config.instance.SelectedPlayCharacter.EquippedHeroGearList);
		} else {
			//캐릭터변경
			switchEquipment.Init (Config.instance.SelectedPlayCharacter.CharacterId, Config.instance.SelectedPlayCharacter.EquippedHeroGearList);

			//코스튬 석공마차 원정대 등 해제
			switchEquipment.RemoveCostume ();

			for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++) {
				EquippedHeroGear hgear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList [i];

				switchEquipment.ChangeEquipment (hgear.SlotId, hgear.HeroGear.GearId, hgear.HeroGear.EnchantLevel);
			}
		}
	}


	private void OnTakeOffGear(int nSlotId) {
        SaveCurrentBattlePower();

		UnityEngine.Debug.Log ("OnTakeOffGear:" + nSlotId);
        _controller.SendUnequipGear( nSlotId );
    }

	/// <summary>
	/// Unlike UpdateEquipGear, this requires the character popup to be open, because m_popCharcCtrl
	/// is used without a check.
	/// </summary>
	public void UpdateUnequipGear(int nEquipSlotId, int nSlotNo) {
        Config.instance.SelectedPlayCharacter.UpdateSetBuff(DisplayToastMessage, false);
        UpdateHeroSkills();
        DisplayBattlePower();
        SetBattlePower();

        SetHP();
        SetFP();

        m_popCharcCtrl.UpdateUnequipGear( nEquipSlotId, nSlotNo );
        m_popCharcCtrl.UpdateCurrentDiaplay(); //착용장비 해제 후 인벤 슬롯 다시 체크

		PlayerControl control = InGameController.Inst.FindHero( InGameController.Inst.PlayerId ).GetComponent<PlayerControl> ();
		control.RefreshMoveSpeed ();
	}

    /// <summary>
    /// When bCheck is true, the popup's DisassembleCheck is copied into DisassembleCheck before the
    /// request is sent.
    /// </summary>
    private void OnDisassembleGear(string sAccountHeroGearId, bool bCheck) {
		UnityEngine.Debug.Log ("OnDisassembleGear:" + sAccountHeroGearId);
        if (bCheck) {
            DisassembleCheck = m_popCharcCtrl.DisassembleCheck;
        }
		_controller.SendDisassembleGear(sAccountHeroGearId);
	}

    /// <summary>
    /// Does nothing when the character popup is closed. Otherwise the disassemble view closes
    /// before the result view opens.
    /// </summary>
    public void OpenDisassembleGearResult(int nMagicCnt, PDGearDisassembleResultItem[] items) {
        if (m_popCharcCtrl == null)
            return;

        m_popCharcCtrl.CloseDisassemble();
        m_popCharcCtrl.OpenDisassembleGearResult( nMagicCnt, items );
    }

    public void UpdateInventorySlot( int nSlotNo ) {
        if(m_popCharcCtrl != null)
            m_popCharcCtrl.UpdateInventorySlot( nSlotNo );
    }

    /// <summary>
    /// The tens digit of nDv picks the menu id that IsMenuActivated checks. For example, 23 gives 2
    /// and then 17, 45 gives 4 and then 19, and values below 10 or from 50 up fall back to 6.
    /// </summary>
    private void OnGoRefinery(int nDv, string sAccountHeroGearId) {
        int nValue = 0;
        switch (nDv / 10) {
            case 1:
                nValue = 6;
                break;
            case 2:
                nValue = 17;
                break;
            case 3:
                nValue = 18;
                break;
            case 4:
                nValue = 19;
                break;
            default:
                nValue = 6;
                break;
        }

        // Gear equipped in slot 12 skips the refinery popup and sends an enchant request directly.
        if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(gear => gear.HeroGear.AccountHeroGearId == sAccountHeroGearId) != null) {
            if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(gear => gear.HeroGear.AccountHeroGearId == sAccountHeroGearId).HeroGear.EquippedSlotId == 12) {
                SendEnchantGear(sAccountHeroGearId, true, false, 0);
                return;
            }
        }
        


        // If the menu is enabled, the character popup closes and the refinery opens at the nDv
        // page. If it is not, a toast is shown instead.
        if (IsMenuActivated(nValue) == true) {
            OnCloseCharacterPopup();
            OpenRefineryPopup();
            ShortCutRefinery(nDv, sAccountHeroGearId);
        } else {
            DisplayToastMessage(Config.instance.Dic["A03_TXT_280"], 0, ToastPosition.Center);
        }
    }

    /// <summary>
    /// Items 18001 to 18004 map to strength, agility, intelligence and stamina. The room left under
    /// MarbleStatLimit is halved because each marble adds 2: with a limit of 100 and strength 91,
    /// that gives 9 / 2 = 4. Other ids give 0.
    /// </summary>
    private int GetAvailableUsedMarbleCount(int nItemId) {
        Tradition tradition = Config.instance.TraditionList.Find(a => a.TraditionId == Config.instance.SelectedPlayCharacter.Tradition);
        int nAbility = 0;
        switch (nItemId) {
            case 18001:
                nAbility = tradition.MarbleStatLimit - Config.instance.SelectedPlayCharacter.Strength;
                break;
            case 18002:
                nAbility = tradition.MarbleStatLimit - Config.instance.SelectedPlayCharacter.Agility;
                break;
            case 18003:
                nAbility = tradition.MarbleStatLimit - Config.instance.SelectedPlayCharacter.Intelligence;
                break;
            case 18004:
                nAbility = tradition.MarbleStatLimit - Config.instance.SelectedPlayCharacter.Stamina;
                break;
            default:
                nAbility = 0;
                break;
        }
        // Integer division drops the remainder, and a stat already over the limit gives zero or a
        // negative count, for example -3 / 2 = -1.
        return nAbility / 2;
    }

    /// <summary>
    /// Returns true only when adding nCnt * 2 keeps the stat at or below the limit. With strength
    /// 96 and a limit of 100, nCnt 2 reaches 100 and passes, while nCnt 3 reaches 102 and fails.
    /// Unknown ids always fail.
    /// </summary>
    private bool IsUsedMarble(int nItemId, int nCnt) {
        Tradition tradition = Config.instance.TraditionList.Find(a => a.TraditionId == Config.instance.SelectedPlayCharacter.Tradition);
        int nAbility = nCnt * 2;
        switch (nItemId) {
            case 18001:
                if (Config.instance.SelectedPlayCharacter.Strength + nAbility > tradition.MarbleStatLimit) {
                    return false;
                }
                break;
            case 18002:
                if (Config.instance.SelectedPlayCharacter.Agility + nAbility > tradition.MarbleStatLimit) {
                    return false;
                }
                break;
            case 18003:
                if (Config.instance.SelectedPlayCharacter.Intelligence + nAbility > tradition.MarbleStatLimit) {
                    return false;
                }
                break;
            case 18004:
                if (Config.instance.SelectedPlayCharacter.Stamina + nAbility > tradition.MarbleStatLimit) {
                    return false;
                }
                break;
            default:
                return false;
        }
        return true;
    }
}
