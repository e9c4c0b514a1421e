/*
 * Connects the training and dungeon screens to the network controller. Send methods forward
 * requests to _controller, and Update methods take the replies and pass them to m_popTrainingCtrl,
 * m_popDungeonCtrl or m_DungeonUI. Several Enter replies skip the popup and load a scene directly
 * when the selected character's main quest targets a particular negative continent id. The shared
 * m_bDirect flag, set by SendBossAnnihilationInfo and SendArenaInfo, makes the next info reply try
 * entry or show a toast instead of refreshing the popup. The dungeon popup and the training result
 * popup are opened and closed here, and both register with PopupClear so a general close request
 * also closes them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;

public partial class GameUI : MonoBehaviour
{
    #region 싸움의 영역
    public void UpdateFieldOfHonorTopRankerList(PDFieldOfHonorRanker[] rankers)
    {
        m_popTrainingCtrl.UpdateFieldOfHonorTopRankerList(rankers);
    }

    private void SendFieldOfHonorChallenge(int nAccountHeroId, int nRanking, bool isFree)
    {
        _controller.SendFieldOfHonorChallenge(nAccountHeroId, nRanking, isFree);
    }

    /// <summary>
    /// The challenge reply does not refresh the popup; it starts the LoadScene coroutine by name to
    /// switch to the FieldOfHonor scene.
    /// </summary>
    public void UpdateFieldOfHonorChallenge()
    {
        StartCoroutine("LoadScene", "FieldOfHonor");
    }

    public void ExceptionFieldOfHonorChallenge()
    {
        m_popTrainingCtrl.ExceptionFieldOfHonorChallenge();
    }

    private void SendFieldOfHonorBattleRecordList()
    {
        _controller.SendFieldOfHonorBattleRecordList();
    }

    public void UpdateFieldOfHonorBattleRecordList(PDFieldOfHonorBattleRecord[] battleRecords)
    {
        m_popTrainingCtrl.UpdateFieldOfHonorBattleRecordList(battleRecords);
    }

    private void SendFieldOfHonorWaitingTimeRemove()
    {
        _controller.SendFieldOfHonorWaitingTimeRemove();
    }

    public void UpdateFieldOfHonorWaitingTimeRemove()
    {
        m_popTrainingCtrl.UpdateFieldOfHonorWaitingTimeRemove();
    }

    private void SendFieldOfHonorRankingRewardReceive()
    {
        _controller.SendFieldOfHonorRankingRewardReceive();
    }

    public void UpdateFieldOfHonorRankingRewardReceive()
    {
        m_popTrainingCtrl.UpdateFieldOfHonorRankingRewardReceive();
        // After the popup shows the received reward, the training notice is recomputed so it
        // matches the new reward state.
        UpdateTrainingNotice();
    }

    public void ResetFieldOfHonorPlayCount()
    {
        // Only sets the cached free play count to zero; nothing is sent to the server.
        Config.instance.FOH.SetFreePlayCount(0);
    }
    #endregion

    #region 무너진 섬의 지하성채
    public void SendAbyssTowerInfo()
    {
        _controller.SendAbyssTowerInfo();
    }

    public void UpdateAbyssTowerInfo(int nTopRankingFloor)
    {
        m_popTrainingCtrl.UpdateAbyssTowerInfo(nTopRankingFloor);
    }

    public void SendAbyssTowerEnter()
    {
        // No request is sent here; the scene name is built from the character's tower floor in
        // blocks of 20, padded to two digits. Floors 0 to 19 give Abyss01, and floor 45 gives 45 /
        // 20 = 2, plus 1, so Abyss03.
        StartCoroutine(LoadScene(string.Concat("Abyss", ((Config.instance.SelectedPlayCharacter.AbyssTowerFloor / 20) + 1).ToString("D2"))));
    }

    public void SendAbyssTowerSweep()
    {
        _controller.SendAbyssTowerSweep();
        // UpdateAssignSet(false) runs right after the request goes out, without waiting for the
        // sweep reply.
        UpdateAssignSet(false);
    }

    public void UpdateAbyssTowerSweep()
    {
        m_popTrainingCtrl.UpdateAbyssTowerSweep();
    }
    #endregion

    #region 비공선 상단
    /// <summary>
    /// Sorts m_BossAnnihilationRankingList in place, highest damage first. Equal damage puts the
    /// later LastDamageTime first. For example, 800 ranks above 500, and two entries of 500 are
    /// ordered by whose damage time is more recent.
    /// </summary>
    void CalculateRanking()
    {
        m_BossAnnihilationRankingList.Sort(delegate (HeroDamageRanking a, HeroDamageRanking b)
        {
            if (a.Damage != b.Damage)
                return b.Damage.CompareTo(a.Damage);
            else
                return b.LastDamageTime.CompareTo(a.LastDamageTime);
        });
    }
    #endregion

    #region 수련장
    /// <summary>
    /// Fills the training result popup from the selected character's CurrentTrainingTime and the
    /// reward settings of its tradition, then shows it with a live timer that CloseTrainingResPopup
    /// stops.
    /// </summary>
    public void OpenTrainingResPopup()
    {
        m_trnfPopTrainingRes.Find("ImageIcon/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_010"];

        System.TimeSpan ts = System.TimeSpan.FromSeconds(Config.instance.SelectedPlayCharacter.CurrentTrainingTime);
        m_trnfPopTrainingRes.Find("TextTime").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_011"], ts.Hours.ToString("00"), ts.Minutes.ToString("00"));

        // Integer arithmetic evaluated left to right: elapsed seconds divided by the interval,
        // then multiplied by the exp per interval. For example, 7250 / 600 = 12 whole intervals,
        // and 12 * 30 = 360 exp.
        int m_nTrainingExp = Config.instance.SelectedPlayCharacter.CurrentTrainingTime / 
            Config.instance.TraditionList.Find(x =>  x.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardExpInterval * 
            Config.instance.TraditionList.Find(x => x.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardExp;
        // With no whole interval earned, the popup stays hidden and no timer or PopupClear handler
        // is registered, although the time text has already been written.
        if(m_nTrainingExp <= 0)
        {
            return;
        }
        m_trnfPopTrainingRes.Find("TextExp").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_012"], m_nTrainingExp.ToString("n0"));

        m_trnfPopTrainingRes.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_009"];

        // Started by name so that StopCoroutine("TrainingTime") in CloseTrainingResPopup can stop
        // it.
        StartCoroutine("TrainingTime");

        // Clearing the listeners first keeps repeated opens from stacking several
        // OpenTrainingPopup calls on one click.
        m_trnfPopTrainingRes.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfPopTrainingRes.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            OpenTrainingPopup();
        });
        // Lets a general popup clear close this popup; CloseTrainingResPopup removes the handler
        // again.
        PopupClear += CloseTrainingResPopup;

        m_trnfPopTrainingRes.gameObject.SetActive(true);
    }

    /// <summary>
    /// Removes the PopupClear handler, stops the once-per-second refresh and hides the popup, which
    /// stays in the hierarchy for the next open.
    /// </summary>
    public void CloseTrainingResPopup()
    {
        PopupClear -= CloseTrainingResPopup;

        StopCoroutine("TrainingTime");
        m_trnfPopTrainingRes.gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds a standalone loss popup from the gui_indungeon bundle that shows points, gold and
    /// exp. No field keeps a reference to it, so its own button is the only code here that removes
    /// it.
    /// </summary>
    public void OpenTrainingFailPopup(long exp, long gold, int point, string titlename)
    {
        GameObject objPopup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_indungeon", "DisplayTrainingLose"));
        RectTransform trnfInDungeon = objPopup.transform.GetComponent<RectTransform>();
        trnfInDungeon.name = "PanelPopupTrainingFail";
        // The parent is found by the object name Canvas, unlike the dungeon popup, which uses
        // m_trnfCanvas.
        trnfInDungeon.SetParent(GameObject.Find("Canvas").transform);
        trnfInDungeon.anchoredPosition3D = new Vector3(0, 0, 0);
        // Zero offsets make the rect match its anchors, and the following lines reset scale and
        // rotation that SetParent may have carried over.
        trnfInDungeon.offsetMax = new Vector2(0, 0);
        trnfInDungeon.offsetMin = new Vector2(0, 0);
        trnfInDungeon.localScale = new Vector3(1, 1, 1);
        trnfInDungeon.localEulerAngles = new Vector3(0, 0, 0);

        Transform panel = trnfInDungeon.Find("PopupBackground/ImageBackground");
        panel.Find("ImageTitle/Text").GetComponent<Text>().text = titlename;
        panel.Find("Texts/TextList0/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_064"];
        panel.Find("Texts/TextList0/Value").GetComponent<Text>().text = point.ToString("n0");
        panel.Find("Texts/TextList1/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_065"];
        panel.Find("Texts/TextList1/Value").GetComponent<Text>().text = gold.ToString("n0");
        panel.Find("Texts/TextList2/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_066"];
        panel.Find("Texts/TextList2/Value").GetComponent<Text>().text = exp.ToString("n0");
        panel.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_009"];
        Button btnClose = panel.Find("Button").GetComponent<Button>();
        btnClose.onClick.RemoveAllListeners();
        // The close button detaches and destroys the whole popup, then unloads assets that are no
        // longer referenced, such as the instantiated bundle content.
        btnClose.onClick.AddListener(() =>
        {
            trnfInDungeon.transform.SetParent(null);
            Destroy(trnfInDungeon.gameObject);
            UnloadUnusedAssets(false);
        });
    }

    /// <summary>
    /// Loops until stopped by name. Every second it recomputes the time text and the exp text with
    /// the same formula as OpenTrainingResPopup, so both follow CurrentTrainingTime while the popup
    /// is open.
    /// </summary>
    private IEnumerator TrainingTime()
    {
        while(true)
        {
            yield return new WaitForSeconds(1f);
            System.TimeSpan ts = System.TimeSpan.FromSeconds(Config.instance.SelectedPlayCharacter.CurrentTrainingTime);
            m_trnfPopTrainingRes.Find("TextTime").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_011"], ts.Hours.ToString("00"), ts.Minutes.ToString("00"));

            int m_nTrainingExp = Config.instance.SelectedPlayCharacter.CurrentTrainingTime / Config.instance.TraditionList.Find(x => x.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardExpInterval * Config.instance.TraditionList.Find(x => x.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardExp;
            m_trnfPopTrainingRes.Find("TextExp").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_012"], m_nTrainingExp.ToString("n0"));
        }
    }

    public void SendStartTraining()
    {
        _controller.SendStartTraining();
    }

    public void SendEndTraining()
    {
        _controller.SendEndTraining();
    }

    public void SendReceiveTraining()
    {
        // The battle power is saved before the request is sent, so the snapshot holds the value
        // from before the reply arrives. The 2x and 4x variants below do the same.
        SaveCurrentBattlePower();
        _controller.SendReceiveTraining();
    }

    public void SendReceiveTraining2x()
    {
        SaveCurrentBattlePower();
        _controller.SendReceiveTraining2x();
    }

    public void SendReceiveTraining4x()
    {
        SaveCurrentBattlePower();
        _controller.SendReceiveTraining4x();
    }

    public void ResponseActiveTraining()
    {
        m_popTrainingCtrl.UpdateTrainingButton();
    }

    public void UpdateReceiveTraining()
    {
        // The reply is ignored when no training popup controller exists.
        if (m_popTrainingCtrl != null)
        {
            m_popTrainingCtrl.UpdateReceiveTraining();
        }
    }
    #endregion

    #region 안코무덤
    public void SendAnkouTombInfo()
    {
        _controller.SendAnkouTombInfo();
    }

    public void UpdateAnkouTombInfo(AnkouTombInfoResponseBody body)
    {
        m_popTrainingCtrl.UpdateAnkouTombInfo(body);
    }
    
    public void SendAnkouTombEnter()
    {
        Debug.Log("Enter AnkouTomb");
        _controller.SendAnkouTombEnter();
    }
    
    public void UpdateAnkouTombEnter(AnkouTombEnterResponseBody body)
    {
        // When the main quest targets continent id -7, the reply loads the tomb scene with the
        // hero data and no monster list. Otherwise the popup handles the reply.
        if (Config.instance.SelectedPlayCharacter.MainQuest != null && Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -7)
        {
            LoadSceneWithData(Config.instance.AnkouTomb.SceneName, "AnkouTombView", body.myAccountHero, body.accountHeroes, null, null);
        }
        else
        {
            m_popTrainingCtrl.UpdateAnkouTombEnter(body);
        }
    }
    #endregion

    #region 비공선 토벌
    public void SendBossAnnihilationInfo(bool bDirect = false)
    {
        // Stores the mode for the matching reply: UpdateBossAnnihilationInfo and UpdateArenaInfo
        // both read this one flag, so the most recent Send call decides how the next reply is
        // handled.
        m_bDirect = bDirect;
        _controller.SendBossAnnihilationInfo();
    }

    public void UpdateBossAnnihilationInfo(BossAnnihilationInfoResponseBody body)
    {
        // In direct mode the reply triggers entry or an explanatory toast instead of a popup
        // refresh, and the flag is cleared afterwards.
        if (m_bDirect)
        {
            // A full room is checked first, so a room at capacity shows the full message even when
            // entry is admitted.
            if (body.memberCount >= Config.instance.BossAnnihilation.MaxMemberCount)
            {
                DisplayToastMessage(Config.instance.Dic["A10_TXT_034"], 0, ToastPosition.Center);
            }
            else if (Config.instance.BossAnnihilation.IsEnterAdmitted)
            {
                // Entry is admitted but the event may already be finished; only an unfinished
                // event enters flight dungeon 3.
                if (!Config.instance.BossAnnihilation.isFinished)
                {
                    EnterFlightDungeon(3);
                }
                else
                {
                    DisplayToastMessage(Config.instance.Dic["A10_TXT_151"], 0, ToastPosition.Center);
                }
            }
            else if (Config.instance.BossAnnihilation.MaxMemberCount <= body.memberCount)
            {
                DisplayToastMessage(Config.instance.Dic["A10_TXT_116"], 0, ToastPosition.Center);
            }
            else
            {
                DisplayToastMessage(Config.instance.Dic["A10_TXT_033"], 0, ToastPosition.Center);
            }
            m_bDirect = false;
        }
        else
        {
            // In popup mode the reply is dropped when no training popup controller exists.
            if (m_popTrainingCtrl != null)
            {
                m_popTrainingCtrl.UpdateBossAnnihilationInfo(body);
            }
        }
    }

    public void SendBossAnnihilationEnter()
    {
        // While the main quest targets continent id -9, the open, finished and admitted checks are
        // skipped and the request is always sent.
        if (Config.instance.SelectedPlayCharacter.MainQuest == null || Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId != -9)
        {
            // Checked in order: not opened, then finished, then not admitted. The first failing
            // check shows its toast and returns without sending.
            if (!Config.instance.BossAnnihilation.isOpened)
            {
                DisplayToastMessage(Config.instance.Dic["A10_TXT_033"], 0, ToastPosition.Center);
                return;
            }
            else if (Config.instance.BossAnnihilation.isFinished)
            {
                _controller._view.DisplayToastMessage(Config.instance.Dic["A10_TXT_151"], 0, ToastPosition.Center);
                return;
            }
            else if(!Config.instance.BossAnnihilation.IsEnterAdmitted)
            {
                _controller._view.DisplayToastMessage(Config.instance.Dic["A10_TXT_033"], 0, ToastPosition.Center);
                return;
            }
        }
        _controller.SendBossAnnihilationEnter();
    }

    public void UpdateBossAnnihilationEnter(BossAnnihilationEnterResponseBody body)
    {
        if (Config.instance.SelectedPlayCharacter.MainQuest != null && Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -9)
        {
            // The damage dictionary and the ranking list are cleared before seeding, so entries
            // from an earlier session do not mix with this reply.
            ClearBossAnnihilationUserDic();
            ClearBossAnnihilationRankingList();
            for (int i = 0; i < body.monsterDamages.Length; i++)
            {
                // Each damage entry from the reply is recorded with default(DateTime) as its time,
                // so ties on damage have no time order from this seed.
                UpdateBossAnnihilationUserDic(body.monsterDamages[i].accountHeroId, body.monsterDamages[i].damage, default(System.DateTime));
            }

            LoadSceneWithData(Config.instance.BossAnnihilation.SceneName, "BossAnnihilationView", body.myAccountHero, body.accountHeroes, body.monsters, null);
        }
        else
        {
            // Outside the quest case the popup handles the enter reply and the scene is not loaded
            // here.
            m_popTrainingCtrl.UpdateBossAnnihilationEnter(body);
        }
    }
    #endregion

    #region 선단 약탈
    public void SendTradeShipEnter()
    {
        _controller.SendTradeShipEnter();
    }

    public void UpdateTradeShipEnter(TradeShipEnterResponseBody body)
    {
        // Same pattern as the tomb and boss replies, keyed on continent id -8, passing the monster
        // list to the scene.
        if (Config.instance.SelectedPlayCharacter.MainQuest != null && Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -8)
        {
            LoadSceneWithData(Config.instance.TradeShip.SceneName, "TradeShipView", body.myAccountHero, body.accountHeroes, body.monsters, null);
        }
        else
        {
            m_popTrainingCtrl.UpdateTradeShipEnter(body);
        }
    }

    public void SendTradeShipInfo()
    {
        _controller.SendTradeShipInfo();
    }

    public void UpdateTradeShipInfo(TradeShipInfoResponseBody body)
    {
        if (m_popTrainingCtrl != null)
        {
            m_popTrainingCtrl.UpdateTradeShipInfo(body);
        }
    }
    #endregion

    #region 결투장
    public void SendArenaInfo(bool bDirect = false)
    {
        // Shares m_bDirect with the boss annihilation flow; see SendBossAnnihilationInfo.
        m_bDirect = bDirect;
        _controller.SendArenaInfo();
    }

    public void SendArenaEnter()
    {
        _controller.SendArenaEnter();
    }

    public void SendActualTrainingEnter()
    {
        _controller.SendActualTrainingEnter();
    }

    public void UpdateArenaInfo(ArenaInfoResponseBody body)
    {
        if (m_bDirect)
        {
            // Direct mode: a full arena shows the full toast; otherwise entry admission decides
            // between flight dungeon 4 and the not-admitted toast.
            if (body.memberCount >= Config.instance.Arena.MaxMemberCount)
            {
                DisplayToastMessage(Config.instance.Dic["A10_TXT_034"], 0, ToastPosition.Center);
            }
            else if (body.memberCount >= Config.instance.Arena.MaxMemberCount)
            {
                DisplayToastMessage(Config.instance.Dic["A10_TXT_034"], 0, ToastPosition.Center);
            }
            else if (Config.instance.Arena.IsEnterAdmitted)
            {
                EnterFlightDungeon(4);
            }
            else
            {
                DisplayToastMessage(Config.instance.Dic["A10_TXT_033"], 0, ToastPosition.Center);
            }
            m_bDirect = false;
        }
        else
        {
            // In popup mode the reply goes to the training popup controller.
            m_popTrainingCtrl.UpdateArenaInfo(body);
        }
    }
    #endregion

    #region Dungeon

    public void UpdateArenaMember(List<ArenaMember> arenaMemberList)
    {
        // The member list is passed on only while a dungeon UI exists.
        if (m_DungeonUI != null)
        {
            m_DungeonUI.UpdateArenaMember(arenaMemberList);
        }
    }

    #region PopupDungeon
    /// <summary>
    /// Creates the dungeon popup once; while m_popDungeonCtrl is set, a further call does nothing.
    /// The main camera is turned off for as long as the popup exists.
    /// </summary>
    public void OpenDungeonPopup()
    {
        if (m_popDungeonCtrl != null)
        {
            return;
        }
        Debug.Log("OpenDungeonPopup");
        ToggleMainCamera(false);

        GameObject objPanel = Instantiate(m_objPopDgn);
        RectTransform trnfPanel = objPanel.transform.GetComponent<RectTransform>();
        trnfPanel.name = "PanelPopupDungeon";
        trnfPanel.SetParent(m_trnfCanvas);
        trnfPanel.anchoredPosition3D = new Vector3(0, 0, 0);
        // Zero offsets size the panel to its anchors under m_trnfCanvas; scale and rotation are
        // reset after the parent change.
        trnfPanel.offsetMax = new Vector2(0, 0);
        trnfPanel.offsetMin = new Vector2(0, 0);
        trnfPanel.localScale = new Vector3(1, 1, 1);
        trnfPanel.localEulerAngles = new Vector3(0, 0, 0);

        SetBackground(trnfPanel);

        m_popDungeonCtrl = trnfPanel.GetComponent<PopupDungeonControl>();
        // Each popup event is routed to the Send method of the same name, so requests made in the
        // popup reach _controller through this class. CloseDungeonPopup removes these handlers
        // before destroying the panel.
        m_popDungeonCtrl.StoryDungeonInfoEvent += SendStoryDungeonInfo;
        m_popDungeonCtrl.StoryDungeonSweepEvent += SendStoryDungeonSweep;
        m_popDungeonCtrl.ExpDungeonInfoEvent += SendExpDungeonInfo;
        m_popDungeonCtrl.GoldDungeonInfoEvent += SendGoldDungeonInfo;
        m_popDungeonCtrl.CursedDockCreateEvent += SendCursedDockCreate;
        m_popDungeonCtrl.CursedDockListEvent += SendCursedDockList;
        m_popDungeonCtrl.CursedDockEnterEvent += SendCursedDockEnter;
        m_popDungeonCtrl.CursedDockExitEvent += SendCursedDockExit;
        m_popDungeonCtrl.PartyDungeonMemberChangeReadyEvent += SendPartyDungeonMemberChangeReady;
        m_popDungeonCtrl.PartyDungeonChangeMasterEvent += SendPartyDungeonChangeMaster;
        m_popDungeonCtrl.PartyDungeonBanishMemberEvent += SendPartyDungeonBanishMember;
        m_popDungeonCtrl.FallenCityCreateEvent += SendFallenCityCreate;
        m_popDungeonCtrl.FallenCityEnterEvent += SendFallenCityEnter;
        m_popDungeonCtrl.FallenCityExitEvent += SendFallenCityExit;
        m_popDungeonCtrl.FallenCityListEvent += SendFallenCityList;
        m_popDungeonCtrl.SecretChamberCreateEvent += SendSecretChamberCreate;
        m_popDungeonCtrl.SecretChamberEnterEvent += SendSecretChamberEnter;
        m_popDungeonCtrl.SecretChamberExitEvent += SendSecretChamberExit;
        m_popDungeonCtrl.SecretChamberListEvent += SendSecretChamberList;
        m_popDungeonCtrl.SkyDungeonListEvent += SendSkyDungeonList;
        m_popDungeonCtrl.SkyDungeonEnterEvent += SendSkyDungeonEnter;
        m_popDungeonCtrl.SkyDungeonCreateEvent += SendSkyDungeonCreate;
        m_popDungeonCtrl.SkyDungeonExitEvent += SendSkyDungeonExit;

        Button btnClose = trnfPanel.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        btnClose.onClick.RemoveAllListeners();
        // Two listeners run in order on click: the button sound, then the full close through
        // OnCloseDungeonPopup.
        btnClose.onClick.AddListener(() => { PlayButtonSound(); });
        btnClose.onClick.AddListener(() => { OnCloseDungeonPopup(); });

        // A general popup clear calls CloseDungeonPopup directly, which skips the resets that
        // OnCloseDungeonPopup does.
        PopupClear += CloseDungeonPopup;

        // Records the dungeon popup in m_nPopup; OnCloseDungeonPopup sets it back to 0.
        m_nPopup = 1100;
    }

    /// <summary>
    /// The close path for the close button: it resets m_nPopup and the character's
    /// SucceededStoryDungeonId, then does the shared teardown.
    /// </summary>
    public void OnCloseDungeonPopup()
    {
        m_nPopup = 0;
        Config.instance.SelectedPlayCharacter.SucceededStoryDungeonId = 0;
        CloseDungeonPopup();
    }

    /// <summary>
    /// Shared teardown, used both by the close button path and by PopupClear. It expects
    /// m_popDungeonCtrl to be set.
    /// </summary>
    public void CloseDungeonPopup()
    {
        PopupClear -= CloseDungeonPopup;

        // A character in a dungeon party gets ReadyToMoveOut called on the popup while the popup
        // still exists.
        if (Config.instance.SelectedPlayCharacter.IsDungeonParty)
        {
            m_popDungeonCtrl.ReadyToMoveOut();
        }

        m_popDungeonCtrl.StoryDungeonInfoEvent -= SendStoryDungeonInfo;
        m_popDungeonCtrl.StoryDungeonSweepEvent -= SendStoryDungeonSweep;
        m_popDungeonCtrl.ExpDungeonInfoEvent -= SendExpDungeonInfo;
        m_popDungeonCtrl.GoldDungeonInfoEvent -= SendGoldDungeonInfo;
        m_popDungeonCtrl.CursedDockCreateEvent -= SendCursedDockCreate;
        m_popDungeonCtrl.CursedDockListEvent -= SendCursedDockList;
        m_popDungeonCtrl.CursedDockEnterEvent -= SendCursedDockEnter;
        m_popDungeonCtrl.CursedDockExitEvent -= SendCursedDockExit;
        m_popDungeonCtrl.PartyDungeonMemberChangeReadyEvent -= SendPartyDungeonMemberChangeReady;
        m_popDungeonCtrl.PartyDungeonChangeMasterEvent -= SendPartyDungeonChangeMaster;
        m_popDungeonCtrl.PartyDungeonBanishMemberEvent -= SendPartyDungeonBanishMember;
        m_popDungeonCtrl.FallenCityCreateEvent -= SendFallenCityCreate;
        m_popDungeonCtrl.FallenCityEnterEvent -= SendFallenCityEnter;
        m_popDungeonCtrl.FallenCityExitEvent -= SendFallenCityExit;
        m_popDungeonCtrl.FallenCityListEvent -= SendFallenCityList;
        m_popDungeonCtrl.SecretChamberCreateEvent -= SendSecretChamberCreate;
        m_popDungeonCtrl.SecretChamberEnterEvent -= SendSecretChamberEnter;
        m_popDungeonCtrl.SecretChamberExitEvent -= SendSecretChamberExit;
        m_popDungeonCtrl.SecretChamberListEvent -= SendSecretChamberList;
        m_popDungeonCtrl.SkyDungeonListEvent -= SendSkyDungeonList;
        m_popDungeonCtrl.SkyDungeonEnterEvent -= SendSkyDungeonEnter;
        m_popDungeonCtrl.SkyDungeonCreateEvent -= SendSkyDungeonCreate;

        // Detached before Destroy. Setting the field to null afterwards lets OpenDungeonPopup
        // build a new panel next time.
        m_popDungeonCtrl.transform.SetParent(null);
        Destroy(m_popDungeonCtrl.transform.gameObject);
        m_popDungeonCtrl = null;

        // The main camera hidden by OpenDungeonPopup is turned back on, and assets the destroyed
        // panel used can then be unloaded.
        ToggleMainCamera(true);
        UnloadUnusedAssets(false);

        // A running button timer coroutine is stopped and its handle cleared.
        if (_buttonTimer != null)
        {
            StopCoroutine(_buttonTimer);
            _buttonTimer = null;
        }
    }
    #endregion

    public void SendCursedDockExit()
    {
        _controller.SendCursedDockExit();
    }

    public void SendStoryDungeonInfo(int id)
    {
        _controller.SendStoryDungeonInfo(id);
    }

    public void SendStoryDungeonSweep(int id, int difficulty)
    {
        _controller.SendStoryDungeonSweep(id, difficulty);
    }

    public void SendExpDungeonInfo()
    {
        _controller.SendExpDungeonInfo();
    }

    public void SendGoldDungeonInfo()
    {
        _controller.SendGoldDungeonInfo();
    }

    public void SendCursedDockCreate(bool autoStart, int battlePower)
    {
        _controller.SendCursedDockCreate(autoStart, battlePower);
    }

    /// <summary>
    /// Overload with no parameters: auto start is on and the battle power is the selected
    /// character's current BattlePower.
    /// </summary>
    public void SendCursedDockCreate()
    {
        _controller.SendCursedDockCreate(true, Config.instance.SelectedPlayCharacter.BattlePower);
    }

    public void SendCursedDockEnter(long id)
    {
        _controller.SendCursedDockEnter(id);
    }

    public void SendCursedDockList()
    {
        _controller.SendCursedDockList();
    }

    public void SendPartyDungeonMemberChangeReady()
    {
        _controller.SendPartyDungeonMemberChangeReady();
    }

    public void SendPartyDungeonChangeMaster(int id)
    {
        _controller.SendPartyDungeonChangeMaster(id);
    }

    public void SendPartyDungeonBanishMember(int id)
    {
        _controller.SendPartyDungeonBanishMember(id);
    }

    public void UpdateStoryDungeonInfo(StoryDungeonInfoResponseBody storyDungeonInfoResponseBody)
    {
        m_popDungeonCtrl.UpdateStoryDungeonInfo(storyDungeonInfoResponseBody);
    }

    public void UpdateStoryDungeonSweep()
    {
        m_popDungeonCtrl.UpDateStoryDungeonSweep();
        // After the sweep result is shown, the marble popup opens only when the marble inventory
        // slot list has at least one entry.
        if (MarbleInventorySlotList.Count > 0)
        {
            OpenMarblePopup();
        }
    }

    public void UpdateExpDungeonInfo(ExpDungeonInfoResponseBody expDungeonInfoResponseBody)
    {
        m_popDungeonCtrl.UpdateExpDungeonInfo(expDungeonInfoResponseBody);
    }

    public void UpdateGoldDungeonInfo(GoldDungeonInfoResponseBody goldDungeonInfoResponseBody)
    {
        m_popDungeonCtrl.UpdateGoldDungeonInfo(goldDungeonInfoResponseBody);
    }

    public void UpdateCursedDockCreate(long instanceid)
    {
        // When the main quest targets continent id -10, the character's in-dungeon location,
        // dungeon id 1 and the new instance id are stored before the CursedDock scene load begins.
        // Otherwise the popup takes the new instance id.
        if (Config.instance.SelectedPlayCharacter.MainQuest != null && Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -10)
        {
            Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.CursedDock;
            Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
            Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId = instanceid;

            StartCoroutine("LoadScene", "CursedDock");
        }
        else
        {
            m_popDungeonCtrl.UpdateCursedDockCreate(instanceid);
        }
    }

    public void UpdateCursedDockEnter()
    {
        // This reply and the list and ready replies below are dropped when the dungeon popup is
        // not open.
        if (m_popDungeonCtrl != null)
        {
            m_popDungeonCtrl.UpdateCursedDockEnter();
        }
    }

    public void UpdateCursedDockList()
    {
        if (m_popDungeonCtrl != null)
        {
            m_popDungeonCtrl.UpdateCursedDockList();
        }
    }

    public void UpdatePartyDungeonMemberChangeReady()
    {
        if (m_popDungeonCtrl != null)
        {
            m_popDungeonCtrl.UpdatePartyDungeonMemberChangeReady();
        }
    }

    /// <summary>
    /// Overload for one member's ready state, forwarded with the member id and flag when the popup
    /// is open.
    /// </summary>
    public void UpdatePartyDungeonMemberChangeReady(int id, bool isready)
    {
        if (m_popDungeonCtrl != null)
        {
            m_popDungeonCtrl.UpdatePartyDungeonMemberChangeReady(id, isready);
        }
    }

    #endregion
}
