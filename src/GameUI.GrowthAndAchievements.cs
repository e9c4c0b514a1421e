/*
 * Opens and closes the growth, achievement, honor and ranking popups. It also checks resources
 * before sending character upgrade requests (tradition, skills, mount enchant and evolve,
 * constellations) through _controller, and refreshes the HUD in the Update* methods. Each popup
 * follows one lifecycle: return if its control field is already set, turn the main camera off,
 * instantiate a bundle prefab under m_trnfCanvas, wire events and the close button, subscribe its
 * close method to PopupClear, and set m_nPopup. Closing reverses these steps and clears the field.
 * Most upgrade requests call SaveCurrentBattlePower just before sending, and the matching Update*
 * handlers later call DisplayBattlePower.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientCommon;
using ClientCommon.CommandBody;

/// <summary>
/// 조종기 UI 컨트롤
/// </summary>
public partial class GameUI : MonoBehaviour {

    #region Growth_UI
    /// <summary>
    /// m_popGrowthCtrl is the only "is open" flag: it is set after instantiation and nulled in
    /// CloseGrowthPopup, so a second call while open does nothing.
    /// </summary>
    public void OpenGrowthPopup()
    {
        if (m_popGrowthCtrl != null)
        {
            return;
        }

        Debug.Log("OpenGrowthPopup");

        // Camera off
        ToggleMainCamera(false);

        // Zeroing offsetMax and offsetMin puts the rect's edges on its anchors, so a prefab
        // anchored to the corners fills the canvas; scale and rotation are reset because SetParent
        // keeps world values.
        GameObject prefab = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_growth", "PanelPopupGrowth"));
        RectTransform trnf = prefab.transform.GetComponent<RectTransform>();
        trnf.name = "PanelPopupGrowth";
        trnf.SetParent(m_trnfCanvas);
        trnf.anchoredPosition3D = Vector3.zero;
        trnf.offsetMax = Vector2.zero;
        trnf.offsetMin = Vector2.zero;
        trnf.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        trnf.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        // SetBackground receives the whole panel before the control is fetched.
        SetBackground(trnf);



        // The popup's PlaySound event is routed to this class's PlaySound; CloseGrowthPopup
        // removes the same handler before the object is destroyed.
        m_popGrowthCtrl = trnf.GetComponent<PopupGrowthControl>();
        m_popGrowthCtrl.PlaySound += PlaySound;


        // RemoveAllListeners drops runtime-added listeners before these two are added, so a click
        // plays the button sound and then closes, in that order.
        Button button = trnf.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(PlayButtonSound);
        button.onClick.AddListener(OnCloseGrowthPopup);

        // PopupClear lets another path close this popup through the parameterless overload, which
        // unsubscribes itself first so one invocation cannot run it twice.
        PopupClear += CloseGrowthPopup;
        // m_nPopup identifies the open popup; only the button path (OnCloseGrowthPopup) resets it
        // to 0, a PopupClear close leaves it as is.
        m_nPopup = 1600;
    }

    /// <summary>
    /// Close-button handler: clears m_nPopup, then closes with the camera turned back on.
    /// </summary>
    public void OnCloseGrowthPopup()
    {
        m_nPopup = 0;
        CloseGrowthPopup();
    }

    /// <summary>
    /// Parameterless form used by PopupClear; it always re-enables the main camera.
    /// </summary>
    public void CloseGrowthPopup()
    {
        CloseGrowthPopup(true);
    }

    /// <summary>
    /// Assumes the popup is open: m_popGrowthCtrl is dereferenced without a null check.
    /// </summary>
    public void CloseGrowthPopup(bool bCamAct)
    {
        PopupClear -= CloseGrowthPopup;

        m_popGrowthCtrl.PlaySound -= PlaySound;
        Button button = m_popGrowthCtrl.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        button.onClick.RemoveAllListeners();

        // Destroy is deferred to the end of the frame, so the panel is detached first to leave the
        // canvas hierarchy at once.
        m_popGrowthCtrl.transform.SetParent(null);
        Destroy(m_popGrowthCtrl.gameObject);
        m_popGrowthCtrl = null;

        // 메인 카메라를 활성화 하여 보이게 함
        if (bCamAct)
        {
            // With bCamAct false the main camera stays off after the popup closes.
            ToggleMainCamera(true);
        }

        // Runs after the panel is destroyed, so its assets are no longer referenced when unused
        // assets are unloaded.
        UnloadUnusedAssets(false);
    }

    #endregion

    #region Character_UI
    /// <summary>
    /// Checks in order: final tradition, level, gold, magic powder; the first failure stops the
    /// request. The last entry of TraditionList is taken as the final tradition, and the current
    /// tradition is assumed to be present in the list.
    /// </summary>
    private void OnAcquireTradition()
    {
        Tradition tradition = Config.instance.TraditionList.Find(a => a.TraditionId == Config.instance.SelectedPlayCharacter.Tradition);

        // 최종 전직상태이면 리턴
        if (tradition.TraditionId >= Config.instance.TraditionList[Config.instance.TraditionList.Count-1].TraditionId)
        {
            return;
        }
        // 레벨제한
        else if ((tradition.TraditionId + 1) * 100 > Config.instance.SelectedPlayCharacter.TotalLevel)
        {
            // Level rule: the next tradition needs TotalLevel of at least (current id + 1) × 100,
            // e.g. id 2 needs level 300, so level 299 gets this toast.
            DisplayToastMessage(Config.instance.Dic["A03_TXT_233"], 0, ToastPosition.Center);
            return;
        }
        // 금화 부족
        else if (tradition.RequiredGold > Config.instance.SelectedPlayCharacter.TotalGold)
        {
            Debug.Log("골드부족");
            OpenGetWayPopup(ShortageItem.TotalGold, OnCloseCharacterPopup);
            return;
        }
        // 마법가루 부족
        else if (tradition.RequiredMagicPowder > Config.instance.SelectedPlayCharacter.MagicPowder)
        {
            Debug.Log("마법가루부족");
            OpenGetWayPopup(ShortageItem.MagicPowder, OnCloseCharacterPopup);
            return;
        }
        
        // Battle power is saved only once every check has passed, right before the request goes
        // out.
        SaveCurrentBattlePower();
        _controller.SendAcquireTradition();
        
    }

    /// <summary>
    /// Server-response handler for a tradition; m_popCharcCtrl is used without a null check, so the
    /// character popup must still be open.
    /// </summary>
    public void UpdateAcquireTradition()
    {
        // 전투력 UI
        DisplayBattlePower();
        SetBattlePower();

        // 캐릭터 레벨/HP/FP
        SetLevel();
        SetHP();
        SetFP();

        OnUpdateMainQuest();

        SetVIPLevel();

        m_popCharcCtrl.UpdateAcquireTradition();


        // FindObjectOfType scans the scene; with no PlayerControl present the HUD refresh is
        // skipped but everything above has already run.
        PlayerControl player = FindObjectOfType<PlayerControl>();

        if (player == null)
        {
            return;
        }

        UpdatePlayerHUD();
    }

    /// <summary>
    /// 스킬 레벨업 시 처리
    /// </summary>
    /// <param name="accountHeroSkill"></param>
    private void OnLevelUpSkill(AccountHeroSkill accountHeroSkill)
    {
        // 스킬 ECA체크
        if (accountHeroSkill.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
        {
            DisplayToastMessage(Config.instance.Dic["A03_TXT_234"], 0, ToastPosition.Center);
            return;
        }

        // Gold and magic powder are checked only while SkillDegree is below RequiredSkillDegree;
        // otherwise the request is sent after the level check alone.
        if (accountHeroSkill.SkillDegree < accountHeroSkill.RequiredSkillDegree )
        {
            // 금화 체크
            if (accountHeroSkill.RequiredGold > Config.instance.SelectedPlayCharacter.TotalGold)
            {
                Debug.Log("골드부족");
                OpenGetWayPopup(ShortageItem.TotalGold, OnCloseCharacterPopup);
                return;
            }

            // 마법가루 체크
            if (accountHeroSkill.RequiredMagicPowder > Config.instance.SelectedPlayCharacter.MagicPowder)
            {
                Debug.Log("마법가루부족");
                OpenGetWayPopup(ShortageItem.MagicPowder, OnCloseCharacterPopup);
                return;
            }
        }
        // No SaveCurrentBattlePower call precedes this request, unlike the tradition and mount
        // paths.
        _controller.SendLevelUpSkill(accountHeroSkill.HeroSkillId);
    }

    /// <summary>
    /// Unlike most handlers here, the character popup is null-checked, so this can run after it has
    /// closed.
    /// </summary>
    public void UpdateLevelUpSkill()
    {
        // Character popup
        if(m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateLevelUpSkill();
        }
        UpdateCharacterButton();
        
        // In-game Quickslot
        UpdateSkillPopup();
    }

    // 말 정보-강화 버튼
    public void OnEnchantMountHandler(MountTier mount)
    {
        // The held count must be at least the required count, e.g. holding 3 of 5 required fails
        // while holding exactly 5 passes. On shortage the popup's toggle is turned off before the
        // acquisition-route popup opens.
        int selectedItemCount = Config.instance.SelectedPlayCharacter.GetItemCount(mount.EnchantMaterialItemId);
        int consumeQuantity = mount.EnchantMaterialItemCount;

        if (selectedItemCount < consumeQuantity)
        {
            m_popCharcCtrl.OffToggle();
            OpenGetWayPopup(ShortageItem.Crystal, OnCloseCharacterPopup);
        }
        else
        {
            SaveCurrentBattlePower();
            _controller.SendEnchantMount();
        }
    }

    // 말 정보-진화 버튼
    public void OnEvolveMountHandler(MountTier mount)
    {
        // Same rule as enchanting, with the evolution material and the ShiningCrystal shortage
        // type.
        int selectedItemCount = Config.instance.SelectedPlayCharacter.GetItemCount (mount.EvolutionMaterialItemId);
        int consumeQuantity = mount.EvolutionMaterialItemCount;

        if (selectedItemCount < consumeQuantity)
        {
            m_popCharcCtrl.OffToggle();
            OpenGetWayPopup(ShortageItem.ShiningCrystal, OnCloseCharacterPopup);
        }
        else
        {
            SaveCurrentBattlePower();
            _controller.SendEvolveMount();
        }
    }

    /// <summary>
    /// Response for an enchant; the toast values are read from the character's MountTier after the
    /// server update has been applied.
    /// </summary>
    public void UpdateEnchantMount(bool isLevelUp, bool isJackpot)
    {
        if (m_tutorialCtrl != null)
        {
            m_tutorialCtrl.UpdateEnchantMount();
        }
        
        m_popCharcCtrl.UpdateEnchantMount(isJackpot);

        if (isJackpot)
        {
            DisplayToastMessage(string.Format(Config.instance.Dic["A03_TXT_368"], Config.instance.SelectedPlayCharacter.MountTier.EnchantJackpotExp), 0, ToastPosition.Center);
        }
        else
        {
            DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_131"], Config.instance.SelectedPlayCharacter.MountTier.EnchantExp), 0, ToastPosition.Center);
        }

        // DisplayBattlePower runs only on a level-up, while SetBattlePower and SetHP always run.
        if(isLevelUp)
        {
            DisplayBattlePower();
        }

        SetBattlePower();
        SetHP();
    }

    public void UpdateEvolveMount(bool isTierUp, bool isJackpot)
    {
        m_popCharcCtrl.UpdateEvolveMount(isJackpot);
        if (isTierUp)
        {
            DisplayBattlePower();
        }

        // The player object is found by the name "Player" and must carry SwitchEquipment. The
        // broom model is reset to the character's current MountTierId.
        GameObject Player = GameObject.Find("Player");
        SwitchEquipment switchEquipment = Player.GetComponent<SwitchEquipment>();
        switchEquipment.SetBroom(false, Config.instance.SelectedPlayCharacter.MountTierId);
        SetBattlePower();
        SetHP();
    }
    #endregion

    #region Constellation
    /// <summary>
    /// Looks up the step equal to nStep and asks it for its next entry; a null entry sends nothing.
    /// </summary>
    public void OnAcquireConstellationHandler(Constellation constellation, int nStep)
    {

        var nm = constellation.ConstellationStepList.Find(a => a.Step == nStep);
        ConstellationStepEntry entry = nm.GetNextConstellationStepEntry();

        if (entry != null)
        {
            // Two-tier gold rule: if OwnGold + Gold together is short, the acquisition popup opens
            // in Town or Region, otherwise a toast. If only OwnGold is short, the player must
            // confirm first. Example: RequiredGold 500, OwnGold 300, Gold 400 passes here (500 ≤
            // 700) and reaches the confirm.
            if (entry.RequiredGold > (Config.instance.SelectedPlayCharacter.OwnGold + Config.instance.SelectedPlayCharacter.Gold))
            {
                if (InGameController.Inst.Location == PlayerLocation.Town || InGameController.Inst.Location == PlayerLocation.Region)
                {
                    OpenGetWayPopup(ShortageItem.OwnGold, OnCloseCharacterPopup);
                }
                else
                {
                    DisplayToastMessage(Config.instance.Dic["A28_TXT_143"], 0, ToastPosition.Center);
                }

                return;
            }

            if (entry.RequiredGold > Config.instance.SelectedPlayCharacter.OwnGold)
            {
                // The confirmed send goes straight to the controller; the StarEssense check and
                // SaveCurrentBattlePower below do not run on this path.
                Confirm(Config.instance.Dic["A03_TXT_435"], Config.instance.Dic["A03_BTN_011"], Config.instance.Dic["A03_BTN_012"], () =>
                {
                    _controller.SendAcquireConstellation(constellation.ConstellationId, entry.Step, entry.Cycle, entry.EntryId);
                }, null);
                return;
            }

            // STAR_ESSENSE 체크
            if (entry.StarEssense > Config.instance.SelectedPlayCharacter.StarEssense)
            {
                OpenGetWayPopup(ShortageItem.StarEssense, OnCloseCharacterPopup);
                return;
            }

            SaveCurrentBattlePower();
            _controller.SendAcquireConstellation(constellation.ConstellationId, entry.Step, entry.Cycle, entry.EntryId);
        }
    }

    /// <summary>
    /// Same two-tier check as the entry handler, applied to diamonds (Dia + OwnDia, then OwnDia
    /// alone); a null next step sends nothing and no battle power is saved.
    /// </summary>
    public void OnAcquireConstellationStepHandler(Constellation constellation)
    {
        var step = constellation.GetNextStep();

        if (step == null)
        {
            return;
        }

        if (step.RequiredUnOwnDia > (Config.instance.SelectedPlayCharacter.Dia + Config.instance.SelectedPlayCharacter.OwnDia))
        {
            if (InGameController.Inst.Location == PlayerLocation.Town || InGameController.Inst.Location == PlayerLocation.Region)
            {
                OpenGetWayPopup(ShortageItem.Dia, OnCloseCharacterPopup);
            }
            else
            {
                DisplayToastMessage(Config.instance.Dic["A28_TXT_143"], 0, ToastPosition.Center);
            }

            return;
        }

        if(step.RequiredUnOwnDia > Config.instance.SelectedPlayCharacter.OwnDia)
        {
            Confirm(Config.instance.Dic["A03_TXT_424"], Config.instance.Dic["A03_BTN_011"], Config.instance.Dic["A03_BTN_012"], () =>
            {
                _controller.SendAcquireConstellationStep(constellation.ConstellationId, step.Step);
            }, null);

            return;
        }

        _controller.SendAcquireConstellationStep(constellation.ConstellationId, step.Step);
    }

    /// <summary>
    /// On failure only a toast is shown; the popup and tutorial are refreshed in both cases.
    /// </summary>
    public void UpdateAcquireConstellation(bool bSuccess)
    {
        m_popCharcCtrl.UpdateAcquireConstellation();

        if (m_tutorialCtrl != null)
        {
            m_tutorialCtrl.UpdateAcquireConstellation();
        }

        if (bSuccess)
        {
            DisplayBattlePower();
            SetBattlePower();
            SetHP();
        }
        else
        {
            DisplayToastMessage(Config.instance.Dic["A03_TXT_351"], 0, ToastPosition.Center);
        }
    }

    /// <summary>
    /// The popup is null-checked here, so a late response after closing is ignored.
    /// </summary>
    public void UpdateAcquireConstellationStep(int nStep)
    {
        if(m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateAcquireConstellationStep(nStep);
        }
    }

    #endregion

    #region Achievement_UI
    /// <summary>
    /// 하단 메뉴 표시 여부 설정
    /// </summary>
    public void ShowBottomMenu(bool bVisible)
    {
        m_trnfPanelMenuBottom.gameObject.SetActive(bVisible);
    }

    /// <summary>
    /// nDv above 0 opens that menu page directly and is folded into the popup code, e.g. nDv 3
    /// gives m_nPopup 203 and the default 0 gives 200.
    /// </summary>
    public void OpenAchievePopup(int nDv = 0)
    {
        if (m_popAchieveCtrl != null)
        {
            return;
        }

        // Camera off
        ToggleMainCamera(false);

        GameObject prefab = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_achievement", "PanelPopupAchieve"));
        RectTransform trnf = prefab.transform.GetComponent<RectTransform>();
        trnf.name = "PanelPopupAchieve";
        trnf.SetParent(m_trnfCanvas);
        trnf.anchoredPosition3D = Vector3.zero;
        trnf.offsetMax = Vector2.zero;
        trnf.offsetMin = Vector2.zero;
        trnf.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        trnf.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        SetBackground(trnf);

        m_popAchieveCtrl = trnf.GetComponent<PopupAchieveControl>();
        // The popup's acquire request is routed to SendAcquireAchieve, which saves battle power
        // before sending.
        m_popAchieveCtrl.SendAcquireAchieveEvent += SendAcquireAchieve;

        Button button = trnf.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(PlayButtonSound);
        button.onClick.AddListener(OnCloseAchievePopup);

        PopupClear += CloseAchievePopup;

        if(nDv > 0)
        {
            m_popAchieveCtrl.DisplayMenuPage(nDv);
        }

        m_nPopup = 200 + nDv;
    }

    public void OnCloseAchievePopup()
    {
        m_nPopup = 0;
        CloseAchievePopup();
    }

    /// <summary>
    /// Always re-enables the main camera; unlike the growth popup, the close button's listeners are
    /// left on the object being destroyed.
    /// </summary>
    public void CloseAchievePopup()
    {
        PopupClear -= CloseAchievePopup;

        m_popAchieveCtrl.SendAcquireAchieveEvent -= SendAcquireAchieve;

        m_popAchieveCtrl.transform.SetParent(null);
        Destroy(m_popAchieveCtrl.gameObject);
        m_popAchieveCtrl = null;

        // 메인 카메라를 활성화 하여 보이게 함
        ToggleMainCamera(true);

        UnloadUnusedAssets(false);
    }

    /// <summary>
    /// Shows a short banner at y 204 on the canvas and destroys it after 2 seconds. The sprite name
    /// uses a two-digit master id, e.g. id 7 loads "img_ach_07".
    /// </summary>
    public void OpenAchieveResPopup(AccountHeroAchieveEntry subAch)
    {
        GameObject prefab = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_game", "GainMsg"));
        RectTransform rectPopup = prefab.GetComponent<RectTransform>();
        rectPopup.SetParent(m_trnfCanvas);
        rectPopup.anchoredPosition3D = new Vector3(0.0f, 204.0f, 0.0f);
        rectPopup.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        rectPopup.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        rectPopup.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_achievement", "img_ach_" + subAch.AchieveMasterId.ToString("00"));

        rectPopup.Find("List/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A13_TXT_048"];
        rectPopup.Find("List/Text").GetComponent<Text>().text = subAch.Title;

        // Two toasts report the diamond and point rewards, formatted with "n0" (thousands
        // separators, no decimals).
        DisplayToastMessage(string.Format(Config.instance.Dic["A13_TXT_046"], subAch.OwnDia.ToString("n0")), 1, ToastPosition.Center);
        DisplayToastMessage(string.Format(Config.instance.Dic["A13_TXT_047"], subAch.AchievePoint.ToString("n0")), 1, ToastPosition.Center);

        // Only when CurrentMode is 100 are the listed title keys mapped to AchievementUnlock
        // calls; any other key sends nothing.
        if (Config.instance.CurrentMode == 100)
        {
            switch (subAch.TitleKey)
            {
                case "ACHTITLE_NAME_0002":
                    _controller.AchievementUnlock(AchievementUnlockNACommand.kAchievementId_FirstFriend);
                    break;
                case "ACHTITLE_NAME_0005":
                    _controller.AchievementUnlock(AchievementUnlockNACommand.kAchievementId_FirstQuest);
                    break;
                case "ACHTITLE_NAME_0014":
                    _controller.AchievementUnlock(AchievementUnlockNACommand.kAchievementId_MasterTradition);
                    break;
                case "ACHTITLE_NAME_0039":
                    _controller.AchievementUnlock(AchievementUnlockNACommand.kAchievementId_Millonaire);
                    break;
                case "ACHTITLE_NAME_0048":
                    _controller.AchievementUnlock(AchievementUnlockNACommand.kAchievementId_BloodWarrior);
                    break;
                case "ACHTITLE_NAME_0117":
                    _controller.AchievementUnlock(AchievementUnlockNACommand.kAchievementId_BeginnerGladiator);
                    break;
            }
        }

        GameObject.Destroy(prefab, 2.0f);
    }

    public void SendAcquireAchieve()
    {
        SaveCurrentBattlePower();
        _controller.SendAcquireAchieve();
    }

    /// <summary>
    /// Battle power display and update are skipped while ChapterComplete is true; HP and FP are
    /// always refreshed.
    /// </summary>
    public void UpdateAcquireAchieve()
    {
        if (!_controller.ChapterComplete)
        {
            DisplayBattlePower();
            SetBattlePower();
        }
        SetHP();
        SetFP();

        // The HUD is refreshed only when the achievement popup is open.
        if (m_popAchieveCtrl != null)
        {
            m_popAchieveCtrl.UpdateAcquireAchieve();

            // 달성과 연관된 UI 업데이트
            UpdatePlayerHUD();
        }

        NoticeAcquirableAchieve();
        UpdateBuffs();
    }

    /// <summary>
    /// 업적 달성 이벤트
    /// </summary>
    /// <param name="nArrEntry"></param>
    public void DisplayAchieveAccomplishedEvent(int[] nArrEntry)
    {
        StartCoroutine(StartAchieveAccomplishedEvent(nArrEntry));
    }

    /// <summary>
    /// For each id, the master lists are searched in order and the first non-null entry is used.
    /// Ids with no match are skipped without waiting. Each shown banner waits 2 seconds, matching
    /// the banner's own lifetime, so banners appear one at a time. Example: [5, 99, 7] with 99
    /// unknown shows 5, waits, shows 7, waits.
    /// </summary>
    IEnumerator StartAchieveAccomplishedEvent(int[] nArrEntry)
    {
        for (int i = 0; i < nArrEntry.Length; ++i)
        {
            AccountHeroAchieveEntry subAch = null;

            for (int j = 0; j < Config.instance.AchieveMasterList.Count; ++j)
            {
                subAch = Config.instance.AchieveMasterList[j].GetAccountHeroAchieveEntry(nArrEntry[i]);

                if (subAch != null)
                {
                    break;
                }
            }

            if (subAch != null)
            {
                OpenAchieveResPopup(subAch);
                yield return new WaitForSeconds(2.0f);
            }
        }
    }

    #endregion

    #region Honor_UI
    /// <summary>
    /// Event handlers are wired before EntryAction runs, so anything it raises reaches this class;
    /// the popup code is 300.
    /// </summary>
    public void OpenHonorPopup()
    {
        if (m_popHonorCtrl != null)
        {
            return;
        }

        // Camera off
        ToggleMainCamera(false);

        GameObject prefab = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_honor", "PanelPopupHonor"));
        RectTransform trnf = prefab.transform.GetComponent<RectTransform>();
        trnf.name = "PanelPopupHonor";
        trnf.SetParent(m_trnfCanvas);
        trnf.anchoredPosition3D = Vector3.zero;
        trnf.offsetMax = Vector2.zero;
        trnf.offsetMin = Vector2.zero;
        trnf.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        trnf.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        SetBackground (trnf);

        m_popHonorCtrl = trnf.GetComponent<PopupHonorControl>();
        m_popHonorCtrl.SendAcquireFameEvent += SendAcquireFame;
        m_popHonorCtrl.PlaySound += PlaySound;
        // ToastingEvent lets the popup show toasts through this class's DisplayToastMessage.
        m_popHonorCtrl.ToastingEvent += DisplayToastMessage;

        Button button = trnf.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(PlayButtonSound);
        button.onClick.AddListener(OnCloseHonorPopup);

        PopupClear += CloseHonorPopup;

        m_popHonorCtrl.EntryAction();
        m_nPopup = 300;
    }

    public void OnCloseHonorPopup()
    {
        m_nPopup = 0;
        CloseHonorPopup();
    }

    /// <summary>
    /// Removes the same three handlers added on open before destroying the panel; assumes the popup
    /// is open.
    /// </summary>
    public void CloseHonorPopup()
    {
        PopupClear -= CloseHonorPopup;
        m_popHonorCtrl.SendAcquireFameEvent -= SendAcquireFame;
        m_popHonorCtrl.PlaySound -= PlaySound;
        m_popHonorCtrl.ToastingEvent -= DisplayToastMessage;
        Button button = m_popHonorCtrl.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        button.onClick.RemoveAllListeners();

        m_popHonorCtrl.transform.SetParent(null);
        Destroy(m_popHonorCtrl.gameObject);
        m_popHonorCtrl = null;

        // 메인 카메라를 활성화 하여 보이게 함
        ToggleMainCamera(true);

        UnloadUnusedAssets(false);
    }

    /// <summary>
    /// 트레이닝 보상 획득 팝업에서 온아너 팝업으로 넘어감
    /// </summary>
    public void GoHonor()
    {
        OnCloseTrainingPopup();
        OpenHonorPopup();
    }

    public void SendAcquireFame()
    {
        SaveCurrentBattlePower();
        _controller.SendAcquireFame();
    }

    /// <summary>
    /// Server-response handler for fame; unlike achievements, battle power is always displayed and
    /// the training notice is rechecked.
    /// </summary>
    public void UpdateAcquireFame()
    {
        // 골드/금화/경험치/액션포인트
        UpdatePlayerHUD();

        // 전투력
        DisplayBattlePower();
        SetBattlePower();
        SetHP();
        SetFP();

        // check training
        UpdateTrainingNotice();

        // The list is refreshed only if the honor popup is still open.
        if (m_popHonorCtrl != null)
        {
            // 호출된 창에 리스트 갱신 이벤트 호출
            m_popHonorCtrl.UpdateAcquireFame();

        }

        UpdateBuffs();
    }
    #endregion

    #region Ranking
    /// <summary>
    /// Eleven popup events are bound here, and CloseRankingPopup must remove the same set; the
    /// popup code is 500.
    /// </summary>
    public void OpenRankingPopup()
    {
        if (m_popRankingCtrl != null)
        {
            return;
        }

        Debug.Log("OpenRankingPopup");

        // Camera off
        ToggleMainCamera(false);

        GameObject prefab = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_ranking", "PanelPopupRanking"));
        RectTransform trnf = prefab.transform.GetComponent<RectTransform>();
        trnf.name = "PanelPopupRanking";
        trnf.SetParent(m_trnfCanvas);
        trnf.anchoredPosition3D = Vector3.zero;
        trnf.offsetMax = Vector2.zero;
        trnf.offsetMin = Vector2.zero;
        trnf.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        trnf.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        SetBackground(trnf);

        m_popRankingCtrl = trnf.GetComponent<PopupRankingControl>();
        m_popRankingCtrl.SendBattlePowerRankingEvent += SendBattlePowerRankings;
        m_popRankingCtrl.SendLevelRankingEvent += SendLevelRankings;
        m_popRankingCtrl.SendGoldRankingEvent += SendGoldRankings;
        m_popRankingCtrl.SendFieldOfHonorRankingEvent += SendFieldOfHonorRankings;
        m_popRankingCtrl.SendAbyssTowerRankingEvent += SendAbyssTowerRankings;
        m_popRankingCtrl.SendCheerEvent += SendCheer;
        m_popRankingCtrl.SendFieldOfHonorCheerEvent += SendFieldOfHonorRankingCheer;
        m_popRankingCtrl.SendAccountHeroCheerCountEvent += SendAccountHeroCheerCount;
        m_popRankingCtrl.ToastingEvent += DisplayToastMessage;
        m_popRankingCtrl.InquiryRankerEvent += InquiryCharacter;
        m_popRankingCtrl.PlaySound += PlaySound;

        Button button = trnf.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(PlayButtonSound);
        button.onClick.AddListener(OnCloseRankingPopup);

        PopupClear += CloseRankingPopup;

        // EntryAction runs after all ranking request events are wired, so requests it raises reach
        // the controller.
        m_popRankingCtrl.EntryAction();
        m_nPopup = 500;
    }

    public void OnCloseRankingPopup()
    {
        m_nPopup = 0;
        CloseRankingPopup();
    }

    /// <summary>
    /// Mirrors every subscription made on open so the destroyed control keeps no references to this
    /// class.
    /// </summary>
    public void CloseRankingPopup()
    {
        PopupClear -= CloseRankingPopup;

        m_popRankingCtrl.SendBattlePowerRankingEvent -= SendBattlePowerRankings;
        m_popRankingCtrl.SendLevelRankingEvent -= SendLevelRankings;
        m_popRankingCtrl.SendGoldRankingEvent -= SendGoldRankings;
        m_popRankingCtrl.SendFieldOfHonorRankingEvent -= SendFieldOfHonorRankings;
        m_popRankingCtrl.SendAbyssTowerRankingEvent -= SendAbyssTowerRankings;
        m_popRankingCtrl.SendCheerEvent -= SendCheer;
        m_popRankingCtrl.SendFieldOfHonorCheerEvent -= SendFieldOfHonorRankingCheer;
        m_popRankingCtrl.SendAccountHeroCheerCountEvent -= SendAccountHeroCheerCount;
        m_popRankingCtrl.ToastingEvent -= DisplayToastMessage;
        m_popRankingCtrl.InquiryRankerEvent -= InquiryCharacter;
        m_popRankingCtrl.PlaySound -= PlaySound;

        m_popRankingCtrl.transform.SetParent(null);
        Destroy(m_popRankingCtrl.gameObject);
        m_popRankingCtrl = null;

        // 메인 카메라를 활성화 하여 보이게 함
        ToggleMainCamera(true);

        UnloadUnusedAssets(false);
    }

    /// <summary>
    /// Each Send* ranking method forwards to the controller, and its Update* counterpart hands the
    /// response to the popup.
    /// </summary>
    public void SendBattlePowerRankings()
    {
        _controller.SendBattlePowerRankings();
    }

    /// <summary>
    /// m_popRankingCtrl is not null-checked, so a response arriving after the popup closes would
    /// dereference null.
    /// </summary>
    public void UpdateBattlePowerRankings (BattlePowerRankingsResponseBody response)
    {
        m_popRankingCtrl.UpdateBattlePowerRanking(response);
    }

    public void SendLevelRankings()
    {
        _controller.SendLevelRankings();
    }

    public void UpdateLevelRankings(LevelRankingsResponseBody response)
    {
        m_popRankingCtrl.UpdateLevelRanking(response);
    }

    public void SendGoldRankings()
    {
        _controller.SendGoldRankings();
    }

    public void UpdateGoldRankings(GoldRankingsResponseBody response)
    {
        m_popRankingCtrl.UpdateGoldRanking(response);
    }

    public void SendFieldOfHonorRankings()
    {
        _controller.SendFieldOfHonorRankings();
    }

    public void UpdateFieldOfHonorRankings(FieldOfHonorRankingsResponseBody response)
    {
        m_popRankingCtrl.UpdateFieldOfHonorRankings(response);
    }

    public void SendAbyssTowerRankings()
    {
        _controller.SendAbyssTowerRankings();
    }

    public void UpdateAbyssTowerRankings(AbyssTowerRankingsResponseBody response)
    {
        m_popRankingCtrl.UpdateAbyssTowerRanking(response);
    }

    /// <summary>
    /// The hero id is passed through unchanged to the controller.
    /// </summary>
    public void SendCheer(int nAccountHeroId)
    {
        _controller.SendCheer(nAccountHeroId);
    }
    #endregion
}
