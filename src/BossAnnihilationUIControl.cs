/*
 * Drives the in-dungeon UI for the boss annihilation mode. Awake caches child transforms, labels
 * the buttons and builds a fixed set of ranking text rows. AdaptDisplay and DungeonStart then
 * choose a waiting or combat layout and start a DungeonUI countdown coroutine against m_endTime.
 * During combat, callers push boss HP and damage rankings into the info panel. Clear and fail
 * events stop all coroutines, build a result popup and start exit countdowns. Exit, abandon and
 * the out buttons all invoke BossAnnihilationExitEvent without a null check, so
 * LoadControllerEvent has to subscribe it before any of them can fire.
 */
using UnityEngine;
using ClientCommon;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using ProtocolInfo;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;

public class BossAnnihilationUIControl : MonoBehaviour, IDungeonUI, IDungeonStart, IDungeonAbandon, iDungeonExit
{
    /// <summary>
    /// Raised by AdaptToCombatTime so a listener can push the current ranking; it is invoked with
    /// no null check, so it needs a subscriber before the combat layout is applied.
    /// </summary>
    public delegate void UpdateBossAnnihilationRankingDelegate();
    public event UpdateBossAnnihilationRankingDelegate UpdateBossAnnihilationRankingEvent;

    /// <summary>
    /// Subscribed by LoadControllerEvent; every exit path in this class invokes it directly.
    /// </summary>
    public System.Action BossAnnihilationExitEvent;

    private DungeonUI m_dungeonUI;
    private Transform m_trnfResult;
    private Transform m_trnfTime;
    private Transform m_trnfBuff;
    private Transform m_trnfInfo;
    /// <summary>
    /// Set once a clear or fail result popup has been built.
    /// </summary>
    private bool m_bIsFinish;

    /// <summary>
    /// Only written when the clear popup is shown, as the base for the reward countdown.
    /// </summary>
    private DateTime m_startTime;
    /// <summary>
    /// Deadline handed to DungeonUI.ITimeLimit; recalculated by DungeonStart,
    /// CalculateBossAnnihilationWaitingDuration and DisplayDungeonClear.
    /// </summary>
    private DateTime m_endTime;

    /// <summary>
    /// One Value Text per ranking row. The first DamageLine rows get hero damage, and the row at
    /// LastLine - 1 gets the player's own rank.
    /// </summary>
    private List<Text> m_textInfoList = new List<Text>();

    /// <summary>
    /// True only while the main quest id is exactly one past the mode's required quest and its
    /// objective is not yet completed. For example, with a required id of 40, a current id of 41
    /// that is not completed gives true, and 42 gives false.
    /// </summary>
    private bool m_bQuestTraining
    {
        get
        {
            if (Config.instance.SelectedPlayCharacter.MainQuestId == Config.instance.BossAnnihilation.RequiredMainQuestId + 1)
            {
                if (Config.instance.SelectedPlayCharacter.MainQuest.ObjectiveCompleted)
                    return false;
                else
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// The order matters. m_dungeonUI and the cached transforms are used by InitString, InitButton
    /// and InitTextInfoList, so they must be set first.
    /// </summary>
    private void Awake()
    {
        m_dungeonUI = GetComponent<DungeonUI>();
        InitTransform();
        InitString();
        InitButton();
        InitTextInfoList();
    }

    private void InitTransform()
    {
        m_trnfResult = transform.Find("PanelResult");
        // The background panel is only needed here to locate the time, buff and info children.
        Transform m_trnfBackground = transform.Find("PanelBackground");
        m_trnfTime = m_trnfBackground.Find("ImageTimeBg");
        m_trnfBuff = m_trnfBackground.Find("ButtonBuff");
        m_trnfInfo = m_trnfBackground.Find("ImageInfoBg");
    }

    private void InitString()
    {
        m_trnfTime.Find("ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_001"];
        m_trnfBuff.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_002"];
    }

    private void InitButton()
    {
        // Clearing first keeps a repeated call from stacking a second popup listener.
        m_trnfBuff.GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBuff.GetComponent<Button>().onClick.AddListener(() => m_dungeonUI.OpenBuffPopup());
    }

    private void InitTextInfoList()
    {
        // Each row is a clone of the TextInfo0 template placed under ImageBg. Only its Value Text
        // is kept; its label is reached later through the parent.
        for (int i = 0; i < (int)BossAnnihilationDamageRankingLine.LastLine; i++)
        {
            Text text = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg")).Find("Value").GetComponent<Text>();
            text.text = string.Empty;

            m_textInfoList.Add(text);            
        }
    }

    /// <summary>
    /// A matching m_bQuestTraining shows a zeroed clock and starts no countdown. Otherwise the
    /// waiting-or-combat phase is derived from server time.
    /// </summary>
    public void AdaptDisplay()
    {
        if (m_bQuestTraining)
        {
            transform.Find("PanelBackground/ImageTimeBg/ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"], "00", "00");
        }
        else
        {
            CalculateBossAnnihilationWaitingDuration();
        }
    }

    /// <summary>
    /// A body of the wrong type is logged and ignored. StopAllCoroutines runs before the result
    /// countdowns start, so earlier timers are ended while the new ones survive.
    /// </summary>
    public void DisplayDungeonClear(object eventBody)
    {
        SEBBossAnnihilationClearEventBody body;
        if (eventBody is SEBBossAnnihilationClearEventBody)
            body = (SEBBossAnnihilationClearEventBody)eventBody;
        else
        {
            print("EventBody is not BossAnnihilation Clear EventBody");
            return;
        }

        InGame inGame = ((InGame)InGameController.Inst.ControlledView);
        inGame.PlayBGM("BGM_A_DungeonClear");

        m_dungeonUI.InitResultDisplay();

        StopAllCoroutines();

        m_bIsFinish = true;

        m_dungeonUI.CreateObject(m_trnfResult, "DisplayBossWin");
        Transform trnfContent = m_trnfResult.Find("DisplayBossWin/PopupBackground");

        trnfContent.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_021"];
        trnfContent.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_009"];

        // The reward rows are rank, fame and owned gold, in that order, all in the same
        // RewardList.
        m_dungeonUI.CreateRewardText(DungeonUI.RewardType.SCORE, body.rank, trnfContent.Find("RewardList"));
        m_dungeonUI.CreateRewardText(DungeonUI.RewardType.FAME, body.rewardFamePoint, trnfContent.Find("RewardList"));
        m_dungeonUI.CreateRewardText(DungeonUI.RewardType.OWNGOLD, body.rewardOwnGold, trnfContent.Find("RewardList"));

        trnfContent.Find("ItemList").gameObject.SetActive(true);

        // The numeric type field selects the cast. Gear is shown by its account gear id as a
        // string, Item by id and count, and any other type is skipped.
        for (int i = 0; i < body.rewards.Length; i++)
        {
            if (body.rewards[i].type == (int)DungeonReward.Gear)
                m_dungeonUI.CreateItemReward(((PDGearReward)body.rewards[i]).accountHeroGearId.ToString());
            else if (body.rewards[i].type == (int)DungeonReward.Item)
                m_dungeonUI.CreateItemReward(((PDItemReward)body.rewards[i]).itemId, ((PDItemReward)body.rewards[i]).count);
        }

        trnfContent.Find("Button").GetComponent<Button>().onClick.AddListener(() => m_dungeonUI.DestroyResultPopup());

        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.BossAnnihilation.RewardDuration);
        // This countdown runs for the configured RewardDuration from the moment of clearing.
        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, -3, false));

        int nIntervalTime = 30;
        // The exit count is a fixed 30 seconds from now, independent of RewardDuration.
        DateTime endTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(nIntervalTime);
        StartCoroutine(m_dungeonUI.ITimeBossExitCount(endTime));

        // This zeroes the boss, marks the mode finished and resets the info value to 0%.
        ClearBossAnnihilationTrainingHP();
    }

    /// <summary>
    /// This mirrors DisplayDungeonClear but shows only fame and gold, and both its button and its
    /// countdown lead to BossAnnihilationExitEvent.
    /// </summary>
    public void DisplayDungeonFail(object eventBody)
    {
        SEBBossAnnihilationFailEventBody body;
        if (eventBody is SEBBossAnnihilationFailEventBody)
            body = (SEBBossAnnihilationFailEventBody)eventBody;
        else
        {
            print("EventBody is not BossAnnihilation Fail EventBody");
            return;
        }

        InGame inGame = ((InGame)InGameController.Inst.ControlledView);
        inGame.PlayBGM("BGM_A_DungeonFail");

        m_dungeonUI.InitResultDisplay();

        StopAllCoroutines();

        m_bIsFinish = true;

        m_dungeonUI.CreateObject(m_trnfResult, "DisplayDungeonLose");
        Transform trnfContent = m_trnfResult.Find("DisplayDungeonLose/PopupBackground");

        trnfContent.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_040"];
        trnfContent.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_005"];

        // Listeners are replaced so reopening the lose popup does not invoke the exit action
        // twice.
        trnfContent.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfContent.Find("Button").GetComponent<Button>().onClick.AddListener(delegate()
        {
            BossAnnihilationExitEvent();
        });

        m_dungeonUI.CreateRewardText(DungeonUI.RewardType.FAME, body.rewardFamePoint, trnfContent.Find("RewardList"));
        m_dungeonUI.CreateRewardText(DungeonUI.RewardType.OWNGOLD, body.rewardOwnGold, trnfContent.Find("RewardList"));


        // This uses integer division. A RewardDuration of 100 gives a 16-second countdown before
        // the exit action runs.
        int nIntervalTime = Config.instance.BossAnnihilation.RewardDuration / 6;
        DateTime endTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(nIntervalTime);
        StartCoroutine(m_dungeonUI.ITimeDungeonLoseExitCount(endTime, BossAnnihilationExitEvent));
    }

    public void UpdateDungeonAbandon(object responseBody)
    {
    }

    public void LoadControllerEvent()
    {
        // Each call adds another subscription, so calling it twice would send the exit twice per
        // invocation.
        BossAnnihilationExitEvent += new System.Action(BossAnnihilationController.Inst.SendBossAnnihilationExit);
    }

    /// <summary>
    /// This forces the combat layout regardless of the waiting window. The countdown is restarted
    /// to the full RemainingTimeToNext with true as its last argument, where the waiting path
    /// passes false.
    /// </summary>
    public void DungeonStart()
    {
        m_endTime = Config.instance.GameConfig.GetCurrentServerTime() + TimeSpan.FromSeconds(Config.instance.BossAnnihilation.RemainingTimeToNext);
        AdaptToCombatTime();
        StopAllCoroutines();
        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0, true));
    }

    /// <summary>
    /// The HP is stored on the controller even when the panel is hidden. The text shows the share
    /// of HP removed, floor((max - current) / max * 100). For example, a max of 1000 and current of
    /// 255 gives 74.5, shown as 74. A current of zero leaves the text as it was.
    /// </summary>
    public void UpdateBossAnnihilationTrainingHP(float currentHp)
    {
        BossAnnihilationController.Inst.BossHp = currentHp;

        if (m_trnfInfo.gameObject.activeSelf == true && currentHp > 0)
        {
            m_trnfInfo.Find("TitleTextList/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_060"], Mathf.Floor((BossAnnihilationController.Inst.BossMaxHp - currentHp) / BossAnnihilationController.Inst.BossMaxHp * 100));
        }
    }

    /// <summary>
    /// This only runs while the info panel is shown and the boss monster is present. Percentages
    /// here are divided by the monster's MobData.MaxHP, not by BossMaxHp.
    /// </summary>
    public void UpdateBossAnnihiliationTrainingRanking(List<GameUI.HeroDamageRanking> HeroDamageRankingList)
    {
        if (m_trnfInfo.gameObject.activeSelf == true && InGameController.Inst.FindMonster(BossAnnihilationController.Inst.BossMonsterId) != null)
        {
            // The count is capped at DamageLine. Rows beyond a shorter list keep whatever text
            // they held before.
            int listnum = Mathf.Clamp(HeroDamageRankingList.Count, 0, (int)BossAnnihilationDamageRankingLine.DamageLine);
            for (int i = 0; i < listnum; i++)
            {
                m_textInfoList[i].transform.parent.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_106"], (i + 1), HeroDamageRankingList[i].HeroName);
                // The value is rounded up, so 1234 damage on a 10000 max HP gives 12.34, shown as
                // 13.
                m_textInfoList[i].text = string.Format(Config.instance.Dic["A28_TXT_060"], Mathf.Ceil(((float)HeroDamageRankingList[i].Damage / (float)InGameController.Inst.FindMonster(BossAnnihilationController.Inst.BossMonsterId).MobData.MaxHP * 100)));
            }

            int rank = 0;
            // The player's rank is only searched within the first RankLine entries, matching
            // AccountHeroId to CharacterAccountId. If the player is beyond that range, rank stays
            // 0 and the fallback text is shown.
            int targetrange = Mathf.Clamp(HeroDamageRankingList.Count, 0, (int)BossAnnihilationDamageRankingLine.RankLine);
            for (int i = 0; i < targetrange; i++)
            {
                if (HeroDamageRankingList[i].AccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId)
                {
                    rank = i + 1;
                    break;
                }
            }

            if (rank > 0)
                m_textInfoList[(int)BossAnnihilationDamageRankingLine.LastLine - 1].transform.parent.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_187"], rank);
            else
                m_textInfoList[(int)BossAnnihilationDamageRankingLine.LastLine - 1].transform.parent.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_188"]);

        }
    }

    /// <summary>
    /// Passing BossMaxHp makes the removed share (max - max) / max = 0, so the panel shows 0%. It
    /// also stores the max value into BossHp.
    /// </summary>
    public void ClearBossAnnihilationTrainingHP()
    {
        if (InGameController.Inst.FindMonster(BossAnnihilationController.Inst.BossMonsterId) != null)
            InGameController.Inst.FindMonster(BossAnnihilationController.Inst.BossMonsterId).MobData.Hp = 0;

        Config.instance.BossAnnihilation.SetFinished(true);
        UpdateBossAnnihilationTrainingHP(BossAnnihilationController.Inst.BossMaxHp);
    }

    public void AbandonDungeon()
    {
        BossAnnihilationExitEvent();
    }

    /// <summary>
    /// The deadline is the full time until the next boss. For example, RemainingTimeToNext 600 and
    /// LimitTime 300 means now is before the deadline minus 300, so the phase is waiting and the
    /// countdown runs 300 s. With 200 remaining, now is past that mark, so the combat layout
    /// applies and the countdown runs 200 s.
    /// </summary>
    private void CalculateBossAnnihilationWaitingDuration()
    {
        m_endTime = Config.instance.GameConfig.GetCurrentServerTime() + TimeSpan.FromSeconds(Config.instance.BossAnnihilation.RemainingTimeToNext);

        if (Config.instance.GameConfig.GetCurrentServerTime() < m_endTime - TimeSpan.FromSeconds(Config.instance.BossAnnihilation.LimitTime))
        {
            m_endTime -= TimeSpan.FromSeconds(Config.instance.BossAnnihilation.LimitTime);
            AdaptToWaitTime();
        }
        else
        {
            AdaptToCombatTime();
        }
        StopAllCoroutines();
        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0, false));
    }

    /// <summary>
    /// The info panel and buff button are hidden, but the title and 100 value are still written.
    /// The out button is rewired to the exit action.
    /// </summary>
    private void AdaptToWaitTime()
    {
        m_trnfInfo.gameObject.SetActive(false);
        m_trnfInfo.Find("TitleTextList/BossTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_059"];
        m_trnfInfo.Find("TitleTextList/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_060"], 100);

        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(delegate()
        {
            BossAnnihilationExitEvent();
        });

        m_trnfBuff.gameObject.SetActive(false);
    }

    /// <summary>
    /// This shows the info panel and buff button and resets the value text to 100. It then raises
    /// UpdateBossAnnihilationRankingEvent, which must have a subscriber.
    /// </summary>
    private void AdaptToCombatTime()
    {
        m_trnfInfo.gameObject.SetActive(true);
        m_trnfInfo.Find("TitleTextList/BossTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_059"];
        m_trnfInfo.Find("TitleTextList/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_060"], 100);
        UpdateBossAnnihilationRankingEvent();

        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(delegate()
        {
            BossAnnihilationExitEvent();
        });

        m_trnfBuff.gameObject.SetActive(true);
    }

    public void DungeonExit()
    {
        BossAnnihilationExitEvent();
    }
}
