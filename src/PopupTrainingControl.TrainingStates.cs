/*
 * Drives the training popup's tabbed screens. A menu toggle records the chosen index in m_nMenu,
 * hides every built display, stops coroutines and the model, then shows or builds that tab's
 * display and starts its refresh work. Most refreshers are coroutines that loop once per second
 * while m_nMenu still holds their tab index, so a tab switch ends them two ways: StopAllCoroutines
 * and a false loop condition. The training tab derives reward and cost figures from the
 * character's training time and tradition table; other tabs format server remaining times into
 * countdowns colored by entry status, and response handlers refresh labels and the entry popup
 * after server results.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using DG.Tweening;

public partial class PopupTrainingControl : MonoBehaviour
{
    #region Public Method
    /// <summary>
    /// Each Grid holds four cards, so integer division picks the grid: num 9 gives
    /// "Grid2/Card9/ImagePrev" because 9 / 4 is 2. Invoking onClick runs the button's listeners as
    /// if it were tapped, and a path that does not exist makes Find return null and the chained
    /// call throw.
    /// </summary>
    public void DisplayBattleFieldPage(int num)
    {
        m_trnfBattleFieldParent.Find("Grid" + (num / 4) + "/Card" + num + "/ImagePrev").GetComponent<Button>().onClick.Invoke();
    }


    /// <summary>
    /// Label styling runs for both the toggle turning on and the one turning off, so the old tab's
    /// label resets; only the toggle turning on switches tabs.
    /// </summary>
    public void OnValueChangedMenuToggle(Toggle toggle)
    {
        ChangeToggleLabel(toggle);

        if (toggle.isOn)
        {
            // The index is the toggle's name after its first six characters, so "Toggle3" yields
            // 3; int.Parse throws if the rest of the name is not a number.
            var index = int.Parse(toggle.name.Remove(0, 6));

            // Re-selecting the current tab returns here so its display and running coroutines are
            // not torn down and restarted.
            if (this.m_nMenu == index)
            {
                return;
            }

            this.m_nMenu = index;
            // Null entries are tabs never opened yet; every built display is hidden before the
            // chosen one is shown.
            for (var i = 0; i < m_trnfDisplay.Length; i++)
            {
                if (this.m_trnfDisplay[i] != null)
                {
                    m_trnfDisplay[i].gameObject.SetActive(false);
                }
            }

            // Stops the previous tab's per-second loops before the new tab starts its own; it also
            // stops any other coroutine on this component, including a running
            // UpdatePopupTimeText.
            StopAllCoroutines();

            DestroyModel();
            // Displays are built on first visit only and are reused later by switching their
            // active state.
            if (this.m_trnfDisplay[m_nMenu] == null)
            {
                InstantiateMenuDisplay();
            }
            else
            {
                m_trnfDisplay[m_nMenu].gameObject.SetActive(true);
            }
            
            // Each case starts the refresh work for its tab; an index with no case only gets its
            // display shown.
            switch (m_nMenu)
            {
                case 0:
                    // The handle is kept in m_trainingTime, which UpdateReceiveTraining also
                    // assigns when it restarts this loop.
                    m_trainingTime = StartCoroutine(UpdateTrainingTime());
                    break;
                case 1:
                    UpdateRealTraining();
                    break;
                case 2:
                    StopAllCoroutines();   // 일단 모두 Stop 하고 다시 할당해줌
                    // The four countdown coroutines run side by side, and each one leaves its loop
                    // by itself once m_nMenu is no longer 2.
                    StartCoroutine(UpdateAnkouTomb());
                    StartCoroutine(UpdateBossAnnihilation());
                    StartCoroutine(UpdateTradeShip());
                    StartCoroutine(UpdateArena());
                    break;
                case 3:
                    StartCoroutine(UpdateGouthanMine());
                    break;
                case 4:
                    InitModelCamera();
                    InitRankerInfoDisplay();
                    SendFieldOfHonorMatchingRankerList();
                    break;
                case 5:
                    // Selects the floor stored on the character first, then centers the view on
                    // that selected floor.
                    SelectFloor(Config.instance.SelectedPlayCharacter.AbyssTowerFloor);
                    SetFloorToCenter(); // 자동으로 층 위치 이동
                    break;
                case 6:
                    InitFieldBossDisplay();
                    break;
                case 7:
                    StopAllCoroutines();   // 일단 모두 Stop 하고 다시 할당해줌
                    StartCoroutine(UpdateTeamBattleField());
                    StartCoroutine(UpdateGuildBattleField());
                    break;
                default:
                    break;
            }
        }
    }

    
    /// <summary>
    /// The flag is only read here: a character not training raises StartTrainingEvent, otherwise
    /// EndTrainingEvent. IsTraining is not changed by this method, and UpdateTrainingButton shows
    /// the outcome later.
    /// </summary>
    public void OnValueChangedTrainingToggle()
    {
        if (!Config.instance.SelectedPlayCharacter.IsTraining)
        {
            StartTrainingEvent.Invoke();
        }
        else
        {
            EndTrainingEvent.Invoke();
        }
    }
    #endregion


    #region Update Display
    /// <summary>
    /// on value changed에서 선택되었는지에 따라 Outline, fontSize, color 바뀌기
    /// </summary>
    /// <param name="toggle"></param>
    private void ChangeToggleLabel(Toggle toggle)
    {
        // Expects a child named "Label" carrying Text and Outline components. resizeTextMaxSize is
        // set to the same value as fontSize so best-fit text cannot grow past the chosen size.
        Text label = toggle.transform.Find("Label").GetComponent<Text>();
        if (toggle.isOn)
        {
            label.fontSize = 33;
            label.resizeTextMaxSize = 33;
            label.color = new Color32(109, 60, 30, 255);                         // 갈색
            label.GetComponent<Outline>().enabled = true;
        }
        else
        {
            label.fontSize = 30;
            label.resizeTextMaxSize = 30;
            label.color = new Color32(219, 167, 113, 255);    // 연갈색
            label.GetComponent<Outline>().enabled = false;
        }
    }

    /// <summary>
    /// Refreshes the training tab once per second until m_nMenu leaves 0, and keeps the latest exp
    /// and star values in fields for UpdateReceiveTraining.
    /// </summary>
    private IEnumerator UpdateTrainingTime()
    {
        TimeSpan TsTrainingTime = TimeSpan.Zero;

        while (m_nMenu == 0)
        {
            // Integer division counts only whole intervals: 1250 seconds with an interval of 600
            // and a reward of 50 gives 1250 / 600 = 2, times 50 = 100. The tradition row is found
            // by the character's Tradition, and a missing row makes Find return null and this line
            // throw.
            m_nTrainingExp = Config.instance.SelectedPlayCharacter.CurrentTrainingTime / Config.instance.TraditionList.Find(a => a.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardExpInterval 
                                                                                        * Config.instance.TraditionList.Find(a => a.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardExp;
            
            m_nTrainingStarEssense = Config.instance.SelectedPlayCharacter.CurrentTrainingTime / Config.instance.TraditionList.Find(a => a.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardStarEssenseInterval 
                                                                                               * Config.instance.TraditionList.Find(a => a.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardStarEssense;
            
            // The gauge is the fraction of the maximum training time, so 1800 of 3600 seconds
            // fills half; the float casts keep this from truncating to 0.
            m_trnfTraining.Find("ImageTop/Image/ImageGauge").GetComponent<Image>().fillAmount = (float)(Config.instance.SelectedPlayCharacter.CurrentTrainingTime) / (float)Config.instance.GameConfig.TrainingTimeMaxAmount;
            m_trnfTraining.Find("ImageTop/TextRes/ImageExpBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_006"], m_nTrainingExp.ToString("n0"));
            m_trnfTraining.Find("ImageTop/TextRes/ImageStarBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_154"], m_nTrainingStarEssense.ToString("n0"));
            
            // TimeSpan.Hours is the hour within a day, so 25 hours of training displays as 01
            // because the day part is dropped.
            TsTrainingTime = TimeSpan.FromSeconds((double)Config.instance.SelectedPlayCharacter.CurrentTrainingTime);
            m_trnfTraining.Find("ImageTop/Image/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A10_TXT_004"], TsTrainingTime.Hours.ToString("00"), TsTrainingTime.Minutes.ToString("00"), TsTrainingTime.Seconds.ToString("00"));
            
            // Gold counts whole intervals: 1250 seconds, interval 600 and 100 gold give 200.
            // Diamonds use float division rounded up: 1250 / 600 * 30 = 62.5 becomes 63.
            nGoldCost = Config.instance.SelectedPlayCharacter.CurrentTrainingTime / Config.instance.GameConfig.Training2xExpInterval * Config.instance.GameConfig.Training2xExpGold;
            nDiaCost = (int)Math.Ceiling((float)Config.instance.SelectedPlayCharacter.CurrentTrainingTime / (float)Config.instance.GameConfig.Training4xExpInterval * Config.instance.GameConfig.Training4xExpUnOwnDia);

            m_trnfTraining.Find("ImageBottom/Buttons/Button0/TextCost").GetComponent<Text>().text = (nGoldCost).ToString("n0");

            // The notice mark on the first tab toggle shows once training time reaches the
            // configured maximum.
            m_trnfBg.Find("Toggles/Toggle0/ContentsNoticeMark").gameObject.SetActive(Config.instance.SelectedPlayCharacter.CurrentTrainingTime >= Config.instance.GameConfig.TrainingTimeMaxAmount);

            // The diamond cost shows 0 whenever the gold cost is 0, meaning less than one gold
            // interval has passed. For example, 300 seconds with a gold interval of 600 shows 0
            // even if the rounded-up diamond value is positive.
            if (nGoldCost > 0)
            {
                m_trnfTraining.Find("ImageBottom/Buttons/Button2/TextCost").GetComponent<Text>().text = (nDiaCost).ToString("n0");
            }
            else
            {
                m_trnfTraining.Find("ImageBottom/Buttons/Button2/TextCost").GetComponent<Text>().text = 0.ToString();
            }

            yield return new WaitForSeconds(1f);
        }
        yield break;
    }
    
    /// <summary>
    /// Runs once when the tab opens, not every second. Positive RemainTime shows in green. With
    /// none left and fewer than three turns used, AdditionalAvailableTime shows in green instead.
    /// Otherwise RemainTime, now zero or less, shows in red.
    /// </summary>
    private void UpdateRealTraining()
    {
        if (0 < Config.instance.ActualTraining.RemainTime)
        {
            m_trnfRealTraining.Find("TextTime/Image/Text").GetComponent<Text>().text = "<color=#74E521FF>" + string.Format(Config.instance.Dic["A10_TXT_014"],
                                                                                                                             TimeSpan.FromSeconds(Config.instance.ActualTraining.RemainTime).Hours.ToString("00"),
                                                                                                                             TimeSpan.FromSeconds(Config.instance.ActualTraining.RemainTime).Minutes.ToString("00"),
                                                                                                                             TimeSpan.FromSeconds(Config.instance.ActualTraining.RemainTime).Seconds.ToString("00"))
                                                                                                                             + "</color>";
        }
        else if ((Config.instance.ActualTraining.ActualTrainingTurn < 3))
        {
            m_trnfRealTraining.Find("TextTime/Image/Text").GetComponent<Text>().text = "<color=#74E521FF>" + string.Format(Config.instance.Dic["A10_TXT_014"],
                                                                                                                             TimeSpan.FromSeconds(Config.instance.ActualTraining.AdditionalAvailableTime).Hours.ToString("00"),
                                                                                                                             TimeSpan.FromSeconds(Config.instance.ActualTraining.AdditionalAvailableTime).Minutes.ToString("00"),
                                                                                                                             TimeSpan.FromSeconds(Config.instance.ActualTraining.AdditionalAvailableTime).Seconds.ToString("00"))
                                                                                                                             + "</color>";
        }
        else
        {
            m_trnfRealTraining.Find("TextTime/Image/Text").GetComponent<Text>().text = "<color=#FF0000FF>" + string.Format(Config.instance.Dic["A10_TXT_014"],
                                                                                                                             TimeSpan.FromSeconds(Config.instance.ActualTraining.RemainTime).Hours.ToString("00"),
                                                                                                                             TimeSpan.FromSeconds(Config.instance.ActualTraining.RemainTime).Minutes.ToString("00"),
                                                                                                                             TimeSpan.FromSeconds(Config.instance.ActualTraining.RemainTime).Seconds.ToString("00"))
                                                                                                                             + "</color>";
        }
    }

    /// <summary>
    /// Refreshes the countdown label once per second while m_nMenu is 2. CurTime is updated on each
    /// tick but not read in this method.
    /// </summary>
    private IEnumerator UpdateAnkouTomb()
    {
        while (m_nMenu == 2)
        {
            AnkouTomb mission = Config.instance.AnkouTomb;

            CurTime = Config.instance.GameConfig.GetCurrentServerTime();

            // Entry admission alone decides between the enterable and not-enterable colors.
            m_txtAnkouTombTime.color = mission.IsEnterAdmitted ? k_EnterableColor : k_NotEnterableColor;

            AnkouTombTime = TimeSpan.FromSeconds(mission.RemainingTimeToNext);
            m_txtAnkouTombTime.text = string.Format(Config.instance.Dic["A10_TXT_020"], AnkouTombTime.Hours.ToString("00"), AnkouTombTime.Minutes.ToString("00"), AnkouTombTime.Seconds.ToString("00"));

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Same loop as the other tab-2 countdowns, but with a third color for a mission that is over.
    /// </summary>
    private IEnumerator UpdateBossAnnihilation()
    {
        while (m_nMenu == 2)
        {
            BossAnnihilation mission = Config.instance.BossAnnihilation;

            CurTime = Config.instance.GameConfig.GetCurrentServerTime();

            // Admission is checked first, so an admitted mission never shows the finished color.
            // The finished color needs both isFinished and isOpened.
            if (mission.IsEnterAdmitted)
            {
                m_txtBossAnnihilationTime.color = k_EnterableColor;
            }
            else if (mission.isFinished && mission.isOpened)
            {
                m_txtBossAnnihilationTime.color = k_MissionFinishedColor;
            }
            else
            {
                m_txtBossAnnihilationTime.color = k_NotEnterableColor;
            }

            BossAnnihilationTime = TimeSpan.FromSeconds(mission.RemainingTimeToNext);
            m_txtBossAnnihilationTime.text = string.Format(Config.instance.Dic["A10_TXT_020"], BossAnnihilationTime.Hours.ToString("00"), BossAnnihilationTime.Minutes.ToString("00"), BossAnnihilationTime.Seconds.ToString("00"));

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Per-second countdown for the trade ship, colored only by entry admission, running while
    /// m_nMenu is 2.
    /// </summary>
    private IEnumerator UpdateTradeShip()
    {
        while (m_nMenu == 2)
        {
            CurTime = Config.instance.GameConfig.GetCurrentServerTime();

            var mission = Config.instance.TradeShip;
            m_txtTradeShipTime.color = mission.IsEnterAdmitted ? k_EnterableColor : k_NotEnterableColor;
            TradeShipTime = TimeSpan.FromSeconds(mission.RemainingTimeToNext);
            m_txtTradeShipTime.text = string.Format(Config.instance.Dic["A10_TXT_020"], TradeShipTime.Hours.ToString("00"), TradeShipTime.Minutes.ToString("00"), TradeShipTime.Seconds.ToString("00"));

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Per-second countdown for the arena, built the same way as the trade ship loop, running while
    /// m_nMenu is 2.
    /// </summary>
    private IEnumerator UpdateArena()
    {
        while (m_nMenu == 2)
        {
            CurTime = Config.instance.GameConfig.GetCurrentServerTime();
            var mission = Config.instance.Arena;
            m_txtArenaTime.color = mission.IsEnterAdmitted ? k_EnterableColor : k_NotEnterableColor;
            ArenaTime = TimeSpan.FromSeconds(mission.RemainingTimeToNext);
            m_txtArenaTime.text = string.Format(Config.instance.Dic["A10_TXT_020"], ArenaTime.Hours.ToString("00"), ArenaTime.Minutes.ToString("00"), ArenaTime.Seconds.ToString("00"));

            yield return new WaitForSeconds(1f);
        }
    }
    
    /// <summary>
    /// Shows m_nCollectionCount each second. Once the count is zero or less, the text turns red
    /// without outline and the loop breaks, so a later positive count appears only after the tab is
    /// opened again.
    /// </summary>
    private IEnumerator UpdateGouthanMine()
    {
        while (m_nMenu == 3)
        {
            if (m_nCollectionCount > 0)
            {
                m_trnfGouthanMine.Find("TextTime/Image/Text").GetComponent<Text>().text = "<color=#FFFFFFFF>" + m_nCollectionCount.ToString() + "</color>";
                m_trnfGouthanMine.Find("TextTime/Image/Text").GetComponent<Outline>().enabled = true;
            }
            else
            {
                m_trnfGouthanMine.Find("TextTime/Image/Text").GetComponent<Text>().text = "<color=#FF0000FF>" + m_nCollectionCount.ToString() + "</color>";
                m_trnfGouthanMine.Find("TextTime/Image/Text").GetComponent<Outline>().enabled = false;
                break;
            }

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Per-second countdown for the team battlefield while m_nMenu is 7, colored by entry
    /// admission.
    /// </summary>
    private IEnumerator UpdateTeamBattleField()
    {
        while (m_nMenu == 7)
        {
            var mission = Config.instance.TeamBattlefield;

            CurTime = Config.instance.GameConfig.GetCurrentServerTime();

            m_txtTeamBattleFieldTime.color = mission.IsEnterAdmitted ? k_EnterableColor : k_NotEnterableColor;

            TeamBattlefieldTime = TimeSpan.FromSeconds(mission.RemainingTimeToNext);
            m_txtTeamBattleFieldTime.text = string.Format(Config.instance.Dic["A10_TXT_020"], TeamBattlefieldTime.Hours.ToString("00"), TeamBattlefieldTime.Minutes.ToString("00"), TeamBattlefieldTime.Seconds.ToString("00"));

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Per-second countdown for the guild battlefield, running beside UpdateTeamBattleField while
    /// m_nMenu is 7.
    /// </summary>
    private IEnumerator UpdateGuildBattleField()
    {
        while (m_nMenu == 7)
        {
            var mission = Config.instance.GuildBattlefield;

            CurTime = Config.instance.GameConfig.GetCurrentServerTime();

            m_txtGuildBattleFieldTime.color = mission.IsEnterAdmitted ? k_EnterableColor : k_NotEnterableColor;

            GuildBattlefieldTime = TimeSpan.FromSeconds(mission.RemainingTimeToNext);
            m_txtGuildBattleFieldTime.text = string.Format(Config.instance.Dic["A10_TXT_020"], GuildBattlefieldTime.Hours.ToString("00"), GuildBattlefieldTime.Minutes.ToString("00"), GuildBattlefieldTime.Seconds.ToString("00"));

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// The toast uses m_nTrainingExp from the last tick, so it reports the reward accumulated
    /// before the reset. The gauge and time text are then zeroed, and the training loop is started
    /// again.
    /// </summary>
    public void UpdateReceiveTraining()
    {
        m_GameUI.DisplayToastMessage(String.Format(Config.instance.Dic["A10_TXT_007"], m_nTrainingExp.ToString("n0")), 1, ToastPosition.Center);
        m_trnfTraining.Find("ImageTop/Image/ImageGauge").GetComponent<Image>().fillAmount = 0;
        m_trnfTraining.Find("ImageTop/Image/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A10_TXT_004"], TimeSpan.Zero.Hours.ToString("00"), TimeSpan.Zero.Minutes.ToString("00"), TimeSpan.Zero.Seconds.ToString("00"));
        // The exp and star texts keep the last tick's values until the restarted loop recomputes
        // them on its first pass.
        m_trnfTraining.Find("ImageTop/TextRes/ImageExpBg/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A10_TXT_006"], m_nTrainingExp.ToString("n0"));
        m_trnfTraining.Find("ImageTop/TextRes/ImageStarBg/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A10_TXT_154"], m_nTrainingStarEssense.ToString("n0"));

        m_trnfBg.Find("Toggles/Toggle0/ContentsNoticeMark").gameObject.SetActive(Config.instance.SelectedPlayCharacter.CurrentTrainingTime >= Config.instance.GameConfig.TrainingTimeMaxAmount);
        // The new coroutine handle replaces the one stored earlier in m_trainingTime.
        m_trainingTime = StartCoroutine(UpdateTrainingTime());
    }

    /// <summary>
    /// Toasts the new state and hides the green child of Button3 while training, showing it again
    /// when training stops.
    /// </summary>
    public void UpdateTrainingButton()
    {
        if (Config.instance.SelectedPlayCharacter.IsTraining)
        {
            m_GameUI.DisplayToastMessage(Config.instance.Dic["A10_TXT_009"], 0, ToastPosition.Center);   // 수련 시작됨.
            m_trnfTraining.Find("ImageBottom/Buttons/Button3").transform.Find("ButtonGreen").gameObject.SetActive(false);
        }
        else
        {
            m_GameUI.DisplayToastMessage(Config.instance.Dic["A10_TXT_008"], 0, ToastPosition.Center);   // 수련 중지됨.
            m_trnfTraining.Find("ImageBottom/Buttons/Button3").transform.Find("ButtonGreen").gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Fills the entry popup from the server response and wires its enter button.
    /// </summary>
    public void UpdateAnkouTombInfo(ClientCommon.CommandBody.AnkouTombInfoResponseBody body)
    {
        // VIP extra entries add to the base count, so a base of 2 plus 1 VIP entry gives a limit
        // of 3. With no VIP row the extra stays 0.
        var vipTable = Config.instance.SelectedPlayCharacter.GetMyVIPLevel();
        int vipLevelExtraEnterCount = 0;

        if (vipTable != null)
        {
            vipLevelExtraEnterCount = vipTable.AdditionalTombEnterCount;
        }

        int nPlayLimitCount = 0;
        nPlayLimitCount = Config.instance.AnkouTomb.EnterCount + vipLevelExtraEnterCount;

        // The popup is opened before its fields are filled in.
        OpenEnterPopup();
        m_trnfPopup_Enter.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A10_NAME_003"];
        m_trnfPopup_Enter.Find("Display0/ImagePrev").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_training", "img_mission_06");
        m_trnfPopup_Enter.Find("Display0/ImageLimit/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_042"];
        // A play count at or above the limit shows in red with an outline; below the limit it
        // shows in white without one.
        if (body.playCount >= nPlayLimitCount)
        {
            m_trnfPopup_Enter.Find("Display0/ImageLimit/TextValue").GetComponent<Text>().text = "<color=#FF0000FF>" + String.Format(Config.instance.Dic["A10_TXT_043"], body.playCount, nPlayLimitCount) + "</color>";
            m_trnfPopup_Enter.Find("Display0/ImageLimit/TextValue").GetComponent<Outline>().enabled = true;
        }
        else
        {
            m_trnfPopup_Enter.Find("Display0/ImageLimit/TextValue").GetComponent<Text>().text = "<color=#FFFFFFFF>" + String.Format(Config.instance.Dic["A10_TXT_043"], body.playCount, nPlayLimitCount) + "</color>";
            m_trnfPopup_Enter.Find("Display0/ImageLimit/TextValue").GetComponent<Outline>().enabled = false;
        }

        // The server flag only adds a toast here; it does not change anything else in the popup.
        if (body.abnormalPlayRewarded)
        {
            m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_116"], 0, ToastPosition.Center);
        }
        
        // Copies the tab's current countdown text; UpdatePopupTimeText, started at the end, keeps
        // the popup's copy updated after that.
        m_trnfPopup_Enter.Find("Display0/TextTime").GetComponent<Text>().text = m_txtAnkouTombTime.text;

        // Picks the difficulty row for the character's tradition. If no row matches, Find returns
        // null and the RecommendPower line throws.
        var difficulty = Config.instance.AnkouTomb.AnkouTombDifficultyList.Find(a => a.Tradition == Config.instance.SelectedPlayCharacter.Tradition);
        // The required tier shows in red when the character's mount tier is below it.
        string tierColor = (Config.instance.AnkouTomb.RequiredMountTier <= Config.instance.SelectedPlayCharacter.MountTierId) ? "<color=#FFFFFFFF>" : "<color=#FF0000FF>";
        m_trnfPopup_Enter.Find("Display0/TextList/TextPower/Text1").GetComponent<Text>().text = difficulty.RecommendPower.ToString("n0");
        m_trnfPopup_Enter.Find("Display0/TextList/TextTier/Text1").GetComponent<Text>().text = tierColor + Config.instance.AnkouTomb.RequiredMountTier.ToString("n0") + "</color>";

        // The top record shows a name and points only when it exists and belongs to the
        // character's tradition. Otherwise both fields are cleared and Text2 shows the fallback
        // text instead.
        if (body.bestRecord != null)
        {
            if (body.bestRecord.tradition == Config.instance.SelectedPlayCharacter.Tradition)
            {
                m_trnfPopup_Enter.Find("Display1/ImageLine0/Text/Text2").GetComponent<Text>().text = null;
                m_trnfPopup_Enter.Find("Display1/ImageLine0/Text/Text0").GetComponent<Text>().text = body.bestRecord.name;
                m_trnfPopup_Enter.Find("Display1/ImageLine0/Text/Text1").GetComponent<Text>().text = body.bestRecord.point.ToString("n0");
            }
            else
            {
                m_trnfPopup_Enter.Find("Display1/ImageLine0/Text/Text0").GetComponent<Text>().text = null;
                m_trnfPopup_Enter.Find("Display1/ImageLine0/Text/Text1").GetComponent<Text>().text = null;
                m_trnfPopup_Enter.Find("Display1/ImageLine0/Text/Text2").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_117"];
            }
        }
        else
        {
            m_trnfPopup_Enter.Find("Display1/ImageLine0/Text/Text0").GetComponent<Text>().text = null;
            m_trnfPopup_Enter.Find("Display1/ImageLine0/Text/Text1").GetComponent<Text>().text = null;
            m_trnfPopup_Enter.Find("Display1/ImageLine0/Text/Text2").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_117"];
        }

        // Same rule for the character's own record, except the name comes from the selected
        // character rather than the response.
        if (body.myBestRecord != null)
        {
            if (body.myBestRecord.tradition == Config.instance.SelectedPlayCharacter.Tradition)
            {
                m_trnfPopup_Enter.Find("Display1/ImageLine1/Text/Text2").GetComponent<Text>().text = null;
                m_trnfPopup_Enter.Find("Display1/ImageLine1/Text/Text0").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Name;
                m_trnfPopup_Enter.Find("Display1/ImageLine1/Text/Text1").GetComponent<Text>().text = body.myBestRecord.point.ToString("n0");
            }
            else
            {
                m_trnfPopup_Enter.Find("Display1/ImageLine1/Text/Text0").GetComponent<Text>().text = null;
                m_trnfPopup_Enter.Find("Display1/ImageLine1/Text/Text1").GetComponent<Text>().text = null;
                m_trnfPopup_Enter.Find("Display1/ImageLine1/Text/Text2").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_117"];
            }
        }
        else
        {
            m_trnfPopup_Enter.Find("Display1/ImageLine1/Text/Text0").GetComponent<Text>().text = null;
            m_trnfPopup_Enter.Find("Display1/ImageLine1/Text/Text1").GetComponent<Text>().text = null;
            m_trnfPopup_Enter.Find("Display1/ImageLine1/Text/Text2").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_117"];
        }

        // Only rewards listed for the character's tradition are passed to the list builder.
        InstantiateRewardList(Config.instance.AnkouTomb.AnkouTombAvailableRewardList.FindAll(a => a.Tradition == Config.instance.SelectedPlayCharacter.Tradition));

        // Listeners are cleared first so reopening the popup does not stack several enter handlers
        // on the button.
        m_trnfPopup_Enter.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfPopup_Enter.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The play count and limit are captured from this response. Admission is read again at
            // click time, so the limit toast takes precedence over the closed-entry toast.
            if (body.playCount >= nPlayLimitCount)
            {
                m_GameUI.DisplayToastMessage(Config.instance.Dic["A10_TXT_034"], 0, ToastPosition.Center);
            }
            else if (Config.instance.AnkouTomb.IsEnterAdmitted)
            {
                AnkouTombEnterEvent.Invoke();
            }
            else
            {
                m_GameUI.DisplayToastMessage(Config.instance.Dic["A10_TXT_033"], 0, ToastPosition.Center);
            }
        });
        
        // This coroutine stops with the others on the next tab switch, since
        // OnValueChangedMenuToggle calls StopAllCoroutines.
        StartCoroutine(UpdatePopupTimeText(m_txtAnkouTombTime));
    }
    #endregion
}
