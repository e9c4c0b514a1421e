/*
 * Opens, wires and tears down two popups: one for rewards and one for training and content entry,
 * plus a few small menu and store helpers. Each open method clones a prefab under m_trnfCanvas,
 * stretches it over the canvas, hides the main camera and subscribes GameUI handlers to the
 * popup's events; the matching close method unsubscribes the same handlers, destroys the clone,
 * restores the camera and unloads unused assets. Buttons in a popup reach the server through Send*
 * methods that forward to _controller, and the later Update* methods push the results back into
 * the open popup. The file also keeps the boss-annihilation damage ranking shown by m_DungeonUI,
 * and decides when the training result panel appears.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class GameUI : MonoBehaviour
{
    /// <summary>
    /// Shows or hides the whole top-right menu panel by toggling its GameObject.
    /// </summary>
    public void ShowRightTopMenu(bool bVisible)
    {
        m_trnfPanelMenuRightTop.gameObject.SetActive(bVisible);
    }

    #region LuxuryMarket
    /// <summary>
    /// Store entry point; it only forwards to the luxury market popup, so both names open the same
    /// UI.
    /// </summary>
    public void OpenStorePopup()
    {
        OpenLuxuryMarketPopup();
    }

    public void CloseStorePopup()
    {
        CloseMarketPopup();
    }
    #endregion
    #region RewardsShowTime
    /// <summary>
    /// Picks the reward tab to open by country setting: tab 2 when Config.CountryType is Japan,
    /// otherwise tab 0.
    /// </summary>
    public void OpenRewardsPopup()
    {
        if(Config.CountryType == EnCountryType.Japan)
        {
            OpenRewardsPopup(2);
        }
        else
        {
            OpenRewardsPopup(0);
        }
    }

    /// <summary>
    /// Opens the reward popup at tab nType. It does nothing while m_popRewardCtrl is still set, so
    /// a second call cannot stack a second popup. The bundle prefab is loaded and instantiated once
    /// into m_objPopRwd, and that copy is then cloned on every open. At the end the product list is
    /// requested from the server.
    /// </summary>
    public void OpenRewardsPopup(int nType)
    {
        if (m_popRewardCtrl != null)
            return;

        SetLoading(true, true);
        Debug.Log("OpenRewardsPopup");
        ToggleMainCamera(false);
        if (m_objPopRwd == null)
        {
            m_objPopRwd = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_reward", "PanelPopupReward"));
        }
        GameObject goRewardsPopup = (GameObject)Instantiate(m_objPopRwd);
        RectTransform goRewardsPopupRect = goRewardsPopup.transform.GetComponent<RectTransform>();
        goRewardsPopupRect.name = "PanelPopupReward";
        // SetParent keeps the world transform, so the local position, offsets, scale and rotation
        // are reset afterwards; zero offsets make the rect match its anchors on the canvas.
        goRewardsPopupRect.SetParent(m_trnfCanvas);
        goRewardsPopupRect.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        goRewardsPopupRect.offsetMax = new Vector2(0f, 0f);
        goRewardsPopupRect.offsetMin = new Vector2(0f, 0f);
        goRewardsPopupRect.localScale = new Vector3(1.00f, 1.00f, 1.00f);
        goRewardsPopupRect.localEulerAngles = new Vector3(0f, 0f, 0f);

        SetBackground(goRewardsPopupRect);
        m_popRewardCtrl = goRewardsPopupRect.GetComponent<PopupRewardControl>();
        // PlaySound is unsubscribed again in CloseRewardPopup, so the two must stay paired.
        m_popRewardCtrl.PlaySound += new PopupRewardControl.PlaySoundDelegate(PlaySound);
        // 리워드 팝업
        Transform rewardPopup = goRewardsPopupRect.transform;
        Button rewardPopupButtonClose = rewardPopup.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        // Removes any listeners already on the prefab's close button, so a click only plays the
        // button sound and then closes the popup, in that order.
        rewardPopupButtonClose.onClick.RemoveAllListeners();
        rewardPopupButtonClose.onClick.AddListener(PlayButtonSound);
        rewardPopupButtonClose.onClick.AddListener(OnCloseRewardPopup);
        // Lets a PopupClear broadcast close this popup; CloseRewardPopup removes this handler
        // again.
        PopupClear += new SceneChangeDelegate(this.CloseRewardPopup);

        m_popRewardCtrl.SetToggleIndex(nType);
        // The popup id depends on the tab, e.g. nType 4 gives m_nPopup 1504.
        m_nPopup = 1500 + nType;

        _controller.SendPurchaseProductList();
    }

    /// <summary>
    /// Close-button handler: clears the m_nPopup id, then runs the shared close path that
    /// PopupClear also uses.
    /// </summary>
    public void OnCloseRewardPopup()
    {
        m_nPopup = 0;
        CloseRewardPopup();
    }

    /// <summary>
    /// Unhooks from PopupClear before destroying, so a later broadcast does not call this again.
    /// The null check makes a second call harmless for the destroy step, while the camera and asset
    /// unload still run.
    /// </summary>
    public void CloseRewardPopup()
    {
        PopupClear -= new SceneChangeDelegate(this.CloseRewardPopup);
        if (m_popRewardCtrl != null)
        {
            m_popRewardCtrl.PlaySound -= new PopupRewardControl.PlaySoundDelegate(PlaySound);
            Destroy(m_popRewardCtrl.gameObject);
        }
        ToggleMainCamera(true);
        UnloadUnusedAssets(false);
    }

    /// <summary>
    /// Caps the consecutive login count at 7, e.g. 10 becomes 7 and 3 stays 3. It opens the reward
    /// popup at tab 4 only when no entry for that day has ReceivedRewardNo greater than zero;
    /// otherwise nothing opens.
    /// </summary>
    public void OpenContinuationPopup()
    {
        int nConLoginCount = Config.instance.SelectedPlayCharacter.ConLoginCount >= 7 ? 7 : Config.instance.SelectedPlayCharacter.ConLoginCount;
        // 연속 보상
        List<ContinuationLoginRewardItem> rewardItem = Config.instance.ContinuationLoginRewardItemList.FindAll(a => a.LoginCount == nConLoginCount && a.ReceivedRewardNo > 0);
        if (rewardItem.Count == 0)
        {
            OpenRewardsPopup(4);
        }
    }

    /// <summary>
    /// Shows a short gain message for a completed daily activity, placed 204 units above its anchor
    /// and destroyed after 2 seconds. Unlike the popups, it is not tracked in a field and needs no
    /// close call.
    /// </summary>
    public void OpenDailyActiveResPopup(DailyActiveEntry subActive)
    {
        GameObject goReward = (GameObject)Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_game", "GainMsg"));
        RectTransform goRewardRect = goReward.GetComponent<RectTransform>();
        goRewardRect.SetParent(m_trnfCanvas);
        goRewardRect.anchoredPosition3D = new Vector3(0f, 204f, 0f);
        goRewardRect.localScale = new Vector3(1.00f, 1.00f, 1.00f);
        goRewardRect.localEulerAngles = new Vector3(0f, 0f, 0f);
        goRewardRect.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_reward", "ico_reward_01");
        goRewardRect.Find("List/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A20_TXT_033"];
        // For ObjectType 1 the value placed into the Name format string is ObjectValue divided by
        // 60, e.g. 600 gives 10; every other type shows ObjectCount as it is.
        if(subActive.ObjectType == 1)
        {
            goRewardRect.Find("List/Text").GetComponent<Text>().text = string.Format(subActive.Name, subActive.ObjectValue / 60);
        }
        else
        {
            goRewardRect.Find("List/Text").GetComponent<Text>().text = string.Format(subActive.Name, subActive.ObjectCount);
        }

        Destroy(goReward, 2f);
    }

    public void SendDailyActiveGetReward(int nRewardNum)
    {
        _controller.SendDailyActiveGetReward(nRewardNum);
    }

    /// <summary>
    /// Runs after the daily activity reward reply and expects the reward popup to be open, because
    /// m_popRewardCtrl is used without a null check. It then refreshes the notice badge and opens
    /// the marble popup when marble slots are waiting.
    /// </summary>
    public void UpdateDailyActiveGetReward()
    {
        m_popRewardCtrl.UpdateDailyActiveGetReward();
        NoticeActiveReward();

        if (MarbleInventorySlotList.Count > 0)
        {
            OpenMarblePopup();
        }
    }

    public void SendAccumulateLoginGetReward(int nLoginCount)
    {
        _controller.SendAccumulateLoginGetReward(nLoginCount);
    }

    /// <summary>
    /// Same pattern as the daily activity update: refresh the popup, refresh the login notice, then
    /// show pending marbles.
    /// </summary>
    public void UpdateAccumulateLoginGetReward()
    {
        m_popRewardCtrl.UpdateAccumulateLoginGetReward();
        NoticeLoginReward();

        if (MarbleInventorySlotList.Count > 0)
        {
            OpenMarblePopup();
        }
    }

    /// <summary>
    /// Checks inventory space before claiming the consecutive login reward. The needed space is the
    /// login count capped at 7, e.g. ConLoginCount 9, 50 slots and 45 items leave 5 free, which is
    /// less than 7, so a toast is shown and no request is sent.
    /// </summary>
    public void SendContinuationLoginGetReward()
    {
        int nConLoginCount = Config.instance.SelectedPlayCharacter.ConLoginCount >= 7 ? 7 : Config.instance.SelectedPlayCharacter.ConLoginCount;
        int nCurInvenCnt = Config.instance.SelectedPlayCharacter.InventorySlotCount - Config.instance.SelectedPlayCharacter.InventoryList.Count;
        if (nCurInvenCnt < nConLoginCount)
        {
            DisplayToastMessage(Config.instance.Dic["A20_TXT_081"], 0, ToastPosition.Center);
            return;
        }

        _controller.SendContinuationLoginGetReward();
    }

    /// <summary>
    /// Passes the received reward numbers to the open popup and refreshes the login notice; unlike
    /// the other updates, it does not open the marble popup.
    /// </summary>
    public void UpdateContinuationLoginGetReward(int[] rewardNos)
    {
        m_popRewardCtrl.UpdateContinuationLoginGetReward(rewardNos);
        NoticeLoginReward();
    }
    public void SendHeroLevelGetReward(int nRewardNum)
    {
        _controller.SendHeroLevelGetReward(nRewardNum);
    }

    /// <summary>
    /// Unlike the daily and accumulated updates, this one tolerates a closed reward popup and still
    /// updates the notice and marble popup.
    /// </summary>
    public void UpdateHeroLevelGetReward()
    {
        if (m_popRewardCtrl != null)
        {
            m_popRewardCtrl.UpdateHeroLevelGetReward();
        }
        NoticeLevelReward();
        if (MarbleInventorySlotList.Count > 0)
        {
            OpenMarblePopup();
        }
    }

    /// <summary>
    /// Requests a daily access reward only if the inventory can hold one item for every access-time
    /// tier that has not been received yet. The count covers all tiers, not just accessTime.
    /// </summary>
    public void SendDailyAccessGetReward(int accessTime)
    {
        int nRewardCnt = 0;
        List<int> AccessTimeList = new List<int>();
        int nCurAccessTime = 0;
        // Collects access times by watching for changes between neighbouring entries, so it only
        // removes repeats that sit next to each other, and a tier with AccessTime 0 at the start
        // is never added. For example [30,30,60,120] gives [30,60,120].
        for(int i=0; i< Config.instance.DailyAccessRewardList.Count; i++)
        {
            if(nCurAccessTime != Config.instance.DailyAccessRewardList[i].AccessTime)
            {
                nCurAccessTime = Config.instance.DailyAccessRewardList[i].AccessTime;
                AccessTimeList.Add(nCurAccessTime);
            }
        }
        // A tier counts as pending when none of its entries has ReceivedRewardNo above zero. E.g.
        // if only 30 was received, nRewardCnt is 2 and at least 2 free slots are needed.
        for(int i=0; i < AccessTimeList.Count; i++)
        {
            DailyAccessReward acessRewardItem = Config.instance.DailyAccessRewardList.Find(a => a.AccessTime == AccessTimeList[i] && a.ReceivedRewardNo > 0);
            if (acessRewardItem == null)
            {
                nRewardCnt++;
            }
        }
        int nCurInvenCnt = Config.instance.SelectedPlayCharacter.InventorySlotCount - Config.instance.SelectedPlayCharacter.InventoryList.Count;
        if (nCurInvenCnt < nRewardCnt)
        {
            DisplayToastMessage(Config.instance.Dic["A20_TXT_081"], 0, ToastPosition.Center);
            return;
        }

        _controller.SendDailyAccessGetReard(accessTime);
    }

    /// <summary>
    /// Null-checked like the hero level update, so the notice is refreshed even when the reward
    /// popup is closed.
    /// </summary>
    public void UpdateDailyAccessGetReward(int[] rewardNos)
    {
        if (m_popRewardCtrl != null)
        {
            m_popRewardCtrl.UpdateDailyAccessGetReward(rewardNos);
        }
        NoticeDailyAccessReward();
    }

    /// <summary>
    /// Called when the roulette finishes; it only shows the marble popup if marble slots are
    /// pending.
    /// </summary>
    public void FinishedRullet()
    {
        if (MarbleInventorySlotList.Count > 0)
        {
            OpenMarblePopup();
        }
    }
    #endregion

    #region TrainingPopup
    /// <summary>
    /// Opens the training popup once, guarded by m_popTrainingCtrl. It clones m_objPopTrn directly,
    /// so that prefab must already be loaded elsewhere. Every event subscribed here has a matching
    /// removal in CloseTrainingPopup; a new event needs both lines.
    /// </summary>
    public void OpenTrainingPopup()
    {
        if (m_popTrainingCtrl != null)
            return;

        // Asks for the server time before the popup is built.
        SendGetTime();
        ToggleMainCamera(false);
        Debug.Log("OpenTrainingPopup");
        GameObject goTrainingPopup = (GameObject)Instantiate(m_objPopTrn);
        RectTransform goTrainingPopupRect = goTrainingPopup.transform.GetComponent<RectTransform>();
        goTrainingPopupRect.name = "PanelPopupTraining";
        goTrainingPopupRect.SetParent(m_trnfCanvas);
        goTrainingPopupRect.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        goTrainingPopupRect.offsetMax = new Vector2(0f, 0f);
        goTrainingPopupRect.offsetMin = new Vector2(0f, 0f);
        goTrainingPopupRect.localScale = new Vector3(1.00f, 1.00f, 1.00f);
        goTrainingPopupRect.localEulerAngles = new Vector3(0f, 0f, 0f);

        SetBackground(goTrainingPopupRect);
        m_popTrainingCtrl = goTrainingPopupRect.GetComponent<PopupTrainingControl>();
        m_popTrainingCtrl.StartTrainingEvent += new PopupTrainingControl.StartTrainingDelegate(SendStartTraining);
        m_popTrainingCtrl.EndTrainingEvent += new PopupTrainingControl.EndTrainingDelegate(SendEndTraining);
        m_popTrainingCtrl.ReceiveTrainingEvent += new PopupTrainingControl.ReceiveTrainingDelegate(SendReceiveTraining);
        m_popTrainingCtrl.ReceiveTraining2xEvent += new PopupTrainingControl.ReceiveTraining2xDelegate(SendReceiveTraining2x);
        m_popTrainingCtrl.ReceiveTraining4xEvent += new PopupTrainingControl.ReceiveTraining4xDelegate(SendReceiveTraining4x);

        m_popTrainingCtrl.AnkouTombInfoEvent += new PopupTrainingControl.AnkouTombInfoDelegate(SendAnkouTombInfo);
        // The four flight dungeon enter events share EnterFlightDungeon and differ only in the
        // number: 1 AnkouTomb, 3 BossAnnihilation, 2 TradeShip, 4 Arena.
        m_popTrainingCtrl.AnkouTombEnterEvent += new PopupTrainingControl.AnkouTombEnterDelegate(() => EnterFlightDungeon(1));

        m_popTrainingCtrl.BossAnnihilationInfoEvent += new PopupTrainingControl.BossAnnihilationInfoDelegate(SendBossAnnihilationInfo);
        m_popTrainingCtrl.BossAnnihilationEnterEvent += new PopupTrainingControl.BossAnnihilationEnterDelegate(() => EnterFlightDungeon(3));

        m_popTrainingCtrl.TradeShipInfoEvent += new PopupTrainingControl.TradeShipInfoDelegate(SendTradeShipInfo);
        m_popTrainingCtrl.TradeShipEnterEvent += new PopupTrainingControl.TradeShipEnterDelegate(() => EnterFlightDungeon(2));

        m_popTrainingCtrl.ArenaInfoEvent += new PopupTrainingControl.ArenaInfoDelegate(SendArenaInfo);
        m_popTrainingCtrl.ArenaEnterEvent += new PopupTrainingControl.ArenaEnterDelegate(() => EnterFlightDungeon(4));
        m_popTrainingCtrl.FieldOfHonorMatchingRankerListEvent += new PopupTrainingControl.FieldOfHonorMatchingRankerListDelegate(SendFieldOfHonorMatchingRankerList);
        m_popTrainingCtrl.FieldOfHonorTopRankerListEvent += new PopupTrainingControl.FieldOfHonorTopRankerListDelegate(SendFieldOfHonorTopRankerList);
        m_popTrainingCtrl.FieldOfHonorChallengeEvent += new PopupTrainingControl.FieldOfHonorChallengeDelegate(SendFieldOfHonorChallenge);
        m_popTrainingCtrl.FieldOfHonorBattleRecordListEvent += new PopupTrainingControl.FieldOfHonorBattleRecordListDelegate(SendFieldOfHonorBattleRecordList);
        m_popTrainingCtrl.FieldOfHonorWaitingTimeRemoveEvent += new PopupTrainingControl.FieldOfHonorWaitingTimeRemoveDelegate(SendFieldOfHonorWaitingTimeRemove);
        m_popTrainingCtrl.FieldOfhonorRankingRewardReceiveEvent += new PopupTrainingControl.FieldOfHonorRankingRewardReceiveDelegate(SendFieldOfHonorRankingRewardReceive);

        m_popTrainingCtrl.AbyssTowerInfoEvent += new PopupTrainingControl.AbyssTowerInfoDelegate(SendAbyssTowerInfo);
        m_popTrainingCtrl.AbyssTowerEnterEvent += new PopupTrainingControl.AbyssTowerEnterDelegate(SendAbyssTowerEnter);
        m_popTrainingCtrl.AbyssTowerSweepEvent += new PopupTrainingControl.AbyssTowerSweepDelegate(SendAbyssTowerSweep);

        m_popTrainingCtrl.ActualTrainingEnterEvent += new PopupTrainingControl.ActualTrainingEnterDelegate(SendActualTrainingEnter);

        m_popTrainingCtrl.TeamBattleFieldInfoEvent += new PopupTrainingControl.TeamBattleFieldInfoDelegate(SendTeamBattlefieldInfo);
        m_popTrainingCtrl.TeamBattleFieldEnterEvent += new PopupTrainingControl.TeamBattleFieldEnterDelegate(() => EnterBattleField(1));
        m_popTrainingCtrl.GuildBattleFieldInfoEvent += new PopupTrainingControl.GuildBattleFieldInfoDelegate(SendGuildBattlefieldInfo);
        m_popTrainingCtrl.GuildBattleFieldEnterEvent += new PopupTrainingControl.GuildBattleFieldEnterDelegate(() => EnterBattleField(2));

        m_popTrainingCtrl.GoRanking += new PopupTrainingControl.GoRankingDelegate(GoFieldOfHonorRanking);
        m_popTrainingCtrl.GoHonor += new PopupTrainingControl.GoHonorDelegate(GoHonor);
        m_popTrainingCtrl.PlaySound += new PopupTrainingControl.PlaySoundDelegate(PlaySound);
        m_popTrainingCtrl.ToastingEvent += new PopupTrainingControl.ToastingDelegate(DisplayToastMessage);
        // GameUI's own notice events feed the popup's badge updates; these handlers point at the
        // popup instance, so they must be removed before it is destroyed.
        OnMissionNoticeUpdated += new UpdateMissionNoticeDelegate(m_popTrainingCtrl.UpdateMissionNotice);
        OnBattleFieldNoticeUpdated += new UpdateBattleFieldNoticeDelegate(m_popTrainingCtrl.UpdateBattleFieldNotice);
        // 트레이닝 팝업
        Transform trainingPopup = goTrainingPopupRect.transform;
        Button trainingPopupButtonClose = trainingPopup.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        trainingPopupButtonClose.onClick.RemoveAllListeners();
        trainingPopupButtonClose.onClick.AddListener(PlayButtonSound);
        trainingPopupButtonClose.onClick.AddListener(OnCloseTrainingPopup);
        PopupClear += new SceneChangeDelegate(this.CloseTrainingPopup);

        // Refreshes the notice badges once the handlers are in place, then marks the popup as open
        // with id 1200.
        UpdateTrainingNotice();
        m_nPopup = 1200;
    }

    /// <summary>
    /// Checks the conditions and then moves the player toward flight dungeon nDv. If the player is
    /// riding in a region, the pet is dismounted, the popup closed and the method returns without
    /// entering, so the player must press enter again. That branch calls CloseTrainingPopup, which
    /// leaves m_nPopup unchanged.
    /// </summary>
    private void EnterFlightDungeon(int nDv)
    {
        if((InGameController.Inst.Location == PlayerLocation.Region) && Config.instance.SelectedPlayCharacter.IsRiding == true)
        {
            UnRidePet();
            if (m_popTrainingCtrl != null)
            {
                CloseTrainingPopup();
            }

            return;
        }

        // A null MountTier stops entry with a toast before any tier comparison.
        if(Config.instance.SelectedPlayCharacter.MountTier == null)
        {
            DisplayToastMessage(Config.instance.Dic["A02_TXT_106"], 0, ToastPosition.Center);
            return;
        }
        // Each dungeon number is checked against its own RequiredMountTier; the same toast text is
        // shown for all four.
        if(nDv == 1 && Config.instance.SelectedPlayCharacter.MountTierId < Config.instance.AnkouTomb.RequiredMountTier)
        {
            DisplayToastMessage(Config.instance.Dic["A02_TXT_137"], 0, ToastPosition.Center);
            return;
        }
        if (nDv == 2 && Config.instance.SelectedPlayCharacter.MountTierId < Config.instance.TradeShip.RequiredMountTier)
        {
            DisplayToastMessage(Config.instance.Dic["A02_TXT_137"], 0, ToastPosition.Center);
            return;
        }
        if (nDv == 3 && Config.instance.SelectedPlayCharacter.MountTierId < Config.instance.BossAnnihilation.RequiredMountTier)
        {
            DisplayToastMessage(Config.instance.Dic["A02_TXT_137"], 0, ToastPosition.Center);
            return;
        }
        if (nDv == 4 && Config.instance.SelectedPlayCharacter.MountTierId < Config.instance.Arena.RequiredMountTier)
        {
            DisplayToastMessage(Config.instance.Dic["A02_TXT_137"], 0, ToastPosition.Center);
            return;
        }
        // The selected dungeon is stored on the character before the forced move starts.
        Config.instance.SelectedPlayCharacter.SelectedFlyDungeon = nDv;
        InGameController.Inst.FindPlayer().playerControl.ForceMoveToFlyDungeon(nDv);
        if (m_popTrainingCtrl != null)
            OnCloseTrainingPopup();
    }

    /// <summary>
    /// Works like EnterFlightDungeon for battlefields: 1 team, 2 guild, and any other value does
    /// nothing after the shared checks. On success the popup is closed before the scene load
    /// coroutine starts.
    /// </summary>
    private void EnterBattleField(int nDv)
    {
        Debug.Log("EnterBattleField(" + nDv + ")");
        if ((InGameController.Inst.Location == PlayerLocation.Region) && Config.instance.SelectedPlayCharacter.IsRiding == true)
        {
            UnRidePet();
            if (m_popTrainingCtrl != null)
            {
                CloseTrainingPopup();
            }

            return;
        }

        if (Config.instance.SelectedPlayCharacter.MountTier == null)
        {
            DisplayToastMessage(Config.instance.Dic["A02_TXT_106"], 0, ToastPosition.Center);
            return;
        }
        switch(nDv)
        {
            case 1:
                if (Config.instance.SelectedPlayCharacter.MountTierId < Config.instance.TeamBattlefield.RequiredMountTier)
                {
                    DisplayToastMessage(Config.instance.Dic["A02_TXT_137"], 0, ToastPosition.Center);
                    return;
                }

                if (m_popTrainingCtrl != null)
                    OnCloseTrainingPopup();

                StartCoroutine(LoadScene(Config.instance.TeamBattlefield.SceneName));
                break;
            case 2:
                if (Config.instance.SelectedPlayCharacter.MountTierId < Config.instance.GuildBattlefield.RequiredMountTier)
                {
                    DisplayToastMessage(Config.instance.Dic["A02_TXT_137"], 0, ToastPosition.Center);
                    return;
                }

                if (m_popTrainingCtrl != null)
                    OnCloseTrainingPopup();

                StartCoroutine(LoadScene(Config.instance.GuildBattlefield.SceneName));
                break;
        }
    }

    /// <summary>
    /// Full close used by the close button and by successful entry: clears m_nPopup, tears down the
    /// popup, then calls UpdateAssignSet(false).
    /// </summary>
    public void OnCloseTrainingPopup()
    {
        m_nPopup = 0;
        CloseTrainingPopup();
        UpdateAssignSet(false);
    }

    /// <summary>
    /// Expects m_popTrainingCtrl to be non-null, because it is dereferenced at once. The order
    /// matters: the handlers are unhooked while the controller still exists, the object is detached
    /// and destroyed, and the field is set to null so OpenTrainingPopup can run again.
    /// </summary>
    public void CloseTrainingPopup()
    {
        PopupClear -= new SceneChangeDelegate(this.CloseTrainingPopup);
        m_popTrainingCtrl.StartTrainingEvent -= new PopupTrainingControl.StartTrainingDelegate(SendStartTraining);
        m_popTrainingCtrl.EndTrainingEvent -= new PopupTrainingControl.EndTrainingDelegate(SendEndTraining);
        m_popTrainingCtrl.ReceiveTrainingEvent -= new PopupTrainingControl.ReceiveTrainingDelegate(SendReceiveTraining);
        m_popTrainingCtrl.ReceiveTraining2xEvent -= new PopupTrainingControl.ReceiveTraining2xDelegate(SendReceiveTraining2x);
        m_popTrainingCtrl.ReceiveTraining4xEvent -= new PopupTrainingControl.ReceiveTraining4xDelegate(SendReceiveTraining4x);

        m_popTrainingCtrl.AnkouTombInfoEvent -= new PopupTrainingControl.AnkouTombInfoDelegate(SendAnkouTombInfo);

        m_popTrainingCtrl.BossAnnihilationInfoEvent -= new PopupTrainingControl.BossAnnihilationInfoDelegate(SendBossAnnihilationInfo);

        m_popTrainingCtrl.TradeShipInfoEvent -= new PopupTrainingControl.TradeShipInfoDelegate(SendTradeShipInfo);

        m_popTrainingCtrl.ArenaInfoEvent -= new PopupTrainingControl.ArenaInfoDelegate(SendArenaInfo);

        m_popTrainingCtrl.FieldOfHonorMatchingRankerListEvent -= new PopupTrainingControl.FieldOfHonorMatchingRankerListDelegate(SendFieldOfHonorMatchingRankerList);
        m_popTrainingCtrl.FieldOfHonorTopRankerListEvent -= new PopupTrainingControl.FieldOfHonorTopRankerListDelegate(SendFieldOfHonorTopRankerList);
        m_popTrainingCtrl.FieldOfHonorChallengeEvent -= new PopupTrainingControl.FieldOfHonorChallengeDelegate(SendFieldOfHonorChallenge);
        m_popTrainingCtrl.FieldOfHonorBattleRecordListEvent -= new PopupTrainingControl.FieldOfHonorBattleRecordListDelegate(SendFieldOfHonorBattleRecordList);
        m_popTrainingCtrl.FieldOfHonorWaitingTimeRemoveEvent -= new PopupTrainingControl.FieldOfHonorWaitingTimeRemoveDelegate(SendFieldOfHonorWaitingTimeRemove);
        m_popTrainingCtrl.FieldOfhonorRankingRewardReceiveEvent -= new PopupTrainingControl.FieldOfHonorRankingRewardReceiveDelegate(SendFieldOfHonorRankingRewardReceive);

        m_popTrainingCtrl.AbyssTowerInfoEvent -= new PopupTrainingControl.AbyssTowerInfoDelegate(SendAbyssTowerInfo);
        m_popTrainingCtrl.AbyssTowerEnterEvent -= new PopupTrainingControl.AbyssTowerEnterDelegate(SendAbyssTowerEnter);
        m_popTrainingCtrl.AbyssTowerSweepEvent -= new PopupTrainingControl.AbyssTowerSweepDelegate(SendAbyssTowerSweep);

        m_popTrainingCtrl.ActualTrainingEnterEvent -= new PopupTrainingControl.ActualTrainingEnterDelegate(SendActualTrainingEnter);

        m_popTrainingCtrl.GoRanking -= new PopupTrainingControl.GoRankingDelegate(GoFieldOfHonorRanking);
        m_popTrainingCtrl.GoHonor -= new PopupTrainingControl.GoHonorDelegate(GoHonor);

        m_popTrainingCtrl.PlaySound -= new PopupTrainingControl.PlaySoundDelegate(PlaySound);
        m_popTrainingCtrl.ToastingEvent -= new PopupTrainingControl.ToastingDelegate(DisplayToastMessage);
        OnMissionNoticeUpdated -= new UpdateMissionNoticeDelegate(m_popTrainingCtrl.UpdateMissionNotice);
        OnBattleFieldNoticeUpdated -= new UpdateBattleFieldNoticeDelegate(m_popTrainingCtrl.UpdateBattleFieldNotice);

        m_popTrainingCtrl.TeamBattleFieldInfoEvent -= new PopupTrainingControl.TeamBattleFieldInfoDelegate(SendTeamBattlefieldInfo);
        m_popTrainingCtrl.TeamBattleFieldEnterEvent -= new PopupTrainingControl.TeamBattleFieldEnterDelegate(() => EnterBattleField(1));
        m_popTrainingCtrl.GuildBattleFieldInfoEvent -= new PopupTrainingControl.GuildBattleFieldInfoDelegate(SendGuildBattlefieldInfo);
        m_popTrainingCtrl.GuildBattleFieldEnterEvent -= new PopupTrainingControl.GuildBattleFieldEnterDelegate(() => EnterBattleField(2));

        // Detaching from the canvas first takes the popup out of the hierarchy at once, even
        // though Destroy only finishes at the end of the frame.
        m_popTrainingCtrl.transform.SetParent(null);
        Destroy(m_popTrainingCtrl.transform.gameObject);
        m_popTrainingCtrl = null;
        ToggleMainCamera(true);
        UnloadUnusedAssets(false);

        // Training reward = CurrentTrainingTime / TrainingRewardExpInterval * TrainingRewardExp
        // with integer division, e.g. 250 / 60 = 4, times 10 = 40. With less time than one
        // interval the result is 0, so the TrainingTime coroutine is stopped and the result panel
        // hidden; otherwise CheckPlayerTraining decides.
        int nTrainingReward = Config.instance.SelectedPlayCharacter.CurrentTrainingTime / Config.instance.TraditionList.Find(a => a.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardExpInterval * Config.instance.TraditionList.Find(a => a.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardExp;
        if (nTrainingReward == 0)
        {
            StopCoroutine("TrainingTime");
            m_trnfPopTrainingRes.gameObject.SetActive(false);
        }
        else
        {
            CheckPlayerTraining();
        }
    }

    /// <summary>
    /// Decides whether the training result panel should show. It is closed when the character is
    /// not training, or is outside Region and Town. The first time a training character is seen
    /// there, opening is delayed through OpenLoginTrainingPopup; later calls open it at once.
    /// </summary>
    public void CheckPlayerTraining()
    {
        Debug.Log("StartCheckPlayerTraining :: " + m_bTrainingPopupFirstOpen);
        if (Config.instance.SelectedPlayCharacter.IsTraining == false)
        {
            CloseTrainingResPopup();
        }
        else if((InGameController.Inst.Location == PlayerLocation.Region || InGameController.Inst.Location == PlayerLocation.Town))
        {
            if (m_bTrainingPopupFirstOpen == false)
            {
                m_bTrainingPopupFirstOpen = true;
                // The coroutine is started by name, so it can only be stopped by that same string
                // name.
                StartCoroutine("OpenLoginTrainingPopup");
            }
            else
                OpenTrainingResPopup();
        }
        else
        {
            CloseTrainingResPopup();
        }
    }
    /// <summary>
    /// Waits 60 seconds, then opens the result panel only if the character is still training, so
    /// ending training during the wait skips it.
    /// </summary>
    IEnumerator OpenLoginTrainingPopup()
    {
        yield return new WaitForSeconds(60);
        if (Config.instance.SelectedPlayCharacter.IsTraining == true)
        {
            OpenTrainingResPopup();
        }
    }

    /// <summary>
    /// Opens the training popup, or reuses the one already open because OpenTrainingPopup returns
    /// early, switches it to menu page 2 and requests AnkouTomb info. The three methods below do
    /// the same for their content.
    /// </summary>
    public void OpenAnkouTombTrainingPopup()
    {
        OpenTrainingPopup();

        m_popTrainingCtrl.DisplayMenuPage(2);

        SendAnkouTombInfo();
    }

    public void OpenBossAnnihilationTrainingPopup()
    {
        OpenTrainingPopup();

        m_popTrainingCtrl.DisplayMenuPage(2);

        SendBossAnnihilationInfo(false);
    }

    public void OpenTradeShipTrainingPopup()
    {
        OpenTrainingPopup();

        m_popTrainingCtrl.DisplayMenuPage(2);

        SendTradeShipInfo();
    }

    public void OpenArenaTrainingPopup()
    {
        OpenTrainingPopup();

        m_popTrainingCtrl.DisplayMenuPage(2);

        SendArenaInfo(false);
    }

    /// <summary>
    /// Clearing the user dictionary does not clear the ranking list; the two are cleared
    /// separately.
    /// </summary>
    public void ClearBossAnnihilationUserDic()
    {
        m_BossAnnihilationUserDic.Clear();
    }

    public void ClearBossAnnihilationRankingList()
    {
        m_BossAnnihilationRankingList.Clear();
    }

    /// <summary>
    /// Adds a hero with 0 damage and a default DateTime only when the id is new, so an existing
    /// damage record is kept; the ranking is rebuilt either way.
    /// </summary>
    public void AddBossAnnihilationUserDic(int id)
    {
        if (m_BossAnnihilationUserDic.ContainsKey(id) == false)
            m_BossAnnihilationUserDic.Add(id, new HeroDamageRanking(id, 0, new DateTime()));

        UpdateBossAnnihilationRanking();
    }

    /// <summary>
    /// Overwrites the stored damage and time for a known hero, or adds a new entry. Because entries
    /// are changed through the dictionary indexer, HeroDamageRanking is a class, and the same
    /// objects are shared with the ranking list.
    /// </summary>
    public void UpdateBossAnnihilationUserDic(int id, int damage, DateTime date)
    {
        if(m_BossAnnihilationUserDic.ContainsKey(id) == true)
        {
            m_BossAnnihilationUserDic[id].AccountHeroId = id;
            m_BossAnnihilationUserDic[id].Damage = damage;
            m_BossAnnihilationUserDic[id].LastDamageTime = date;
        }
        else
            m_BossAnnihilationUserDic.Add(id, new HeroDamageRanking(id, damage, date));

        UpdateBossAnnihilationRanking();
    }

    /// <summary>
    /// Sums every hero's damage into fTotalDamage and adds any hero missing from
    /// m_BossAnnihilationRankingList. Because the list holds the same objects as the dictionary,
    /// updated damage already shows in the list before CalculateRanking runs. The totals and list
    /// go to m_DungeonUI only when it exists.
    /// </summary>
    public void UpdateBossAnnihilationRanking()
    {
        var UserEnumerator = m_BossAnnihilationUserDic.GetEnumerator();
        float fTotalDamage = 0;
        while (UserEnumerator.MoveNext())
        {
            fTotalDamage += UserEnumerator.Current.Value.Damage;
            if (m_BossAnnihilationRankingList.Find(a => a.AccountHeroId == UserEnumerator.Current.Key) == null)
                m_BossAnnihilationRankingList.Add(UserEnumerator.Current.Value);
            else
            {
                HeroDamageRanking hdr = m_BossAnnihilationRankingList.Find(a => a.AccountHeroId == UserEnumerator.Current.Key);
                hdr = UserEnumerator.Current.Value;
            }
        }
        CalculateRanking();

        if(m_DungeonUI != null)
        {
            m_DungeonUI.UpdateBossAnnihilationTrainingHP(fTotalDamage);
            m_DungeonUI.UpdateBossAnnihiliationTrainingRanking(m_BossAnnihilationRankingList);
        }

    }

    public void SendFieldOfHonorMatchingRankerList()
    {
        _controller.SendFieldOfHonorMatchingRankerList();
    }

    /// <summary>
    /// Expects the training popup to be open, because m_popTrainingCtrl is used without a null
    /// check; the same holds for UpdateAbnormalPlayLogRewarded.
    /// </summary>
    public void UpdateFieldOfHonorMatchingRankerList(ClientCommon.PacketData.PDFieldOfHonorRanker[] rankers)
    {
        m_popTrainingCtrl.UpdateFieldOfHonorMatchingRankerList(rankers);
    }

    /// <summary>
    /// Despite the Update prefix, this only hands the account hero data to _controller.
    /// </summary>
    public void UpdateAccountHero(ClientCommon.PacketData.PDAccountHero accountHero)
    {
        _controller.UpdateAccountHero(accountHero);
    }

    public void UpdateAbnormalPlayLogRewarded(bool AbnormalPlayLogRewarded)
    {
        m_popTrainingCtrl.UpdateAbnormalPlayLogRewarded(AbnormalPlayLogRewarded);
    }

    /// <summary>
    /// Private because it is reached only through the popup's FieldOfHonorTopRankerListEvent
    /// subscription.
    /// </summary>
    private void SendFieldOfHonorTopRankerList()
    {
        _controller.SendFieldOfHonorTopRankerList();
    }
    #endregion
}
