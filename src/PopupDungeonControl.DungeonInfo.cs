/*
 * Fills the dungeon detail popups from server info responses: the story dungeon popup
 * (m_trnfPopupStory) and the shared daily popup (m_trnfPopupDaily), which serves both the exp and
 * the gold dungeon. Each Update*Info method looks up static dungeon data in Config.instance and
 * writes the title, preview sprite, play-count limit text and recommended power. It then writes
 * the overall best record line and the player's own best record line, builds the reward list
 * through InstantiateRewardList and wires button listeners that capture the response body. The
 * story path also picks a difficulty toggle on first open, decides sweep eligibility and arms the
 * sweep button through the _isReceive flag. UpDateStoryDungeonSweep runs after a sweep to bump the
 * local count and refresh dependent UI.
 */
using System;
using ClientCommon.CommandBody;
using UnityEngine;
using UnityEngine.UI;

public partial class PopupDungeonControl : MonoBehaviour {

    /// <summary>
    /// Both lookups require m_nSelContId and m_nStoryDungeonId to match configured entries, because
    /// their results are used below without checks.
    /// </summary>
    public void UpdateStoryDungeonInfo(StoryDungeonInfoResponseBody storyDungeonInfoResponseBody)
    {
        Continent continent = Config.instance.ContinentList.Find(a => a.ContinentId == m_nSelContId);
        StoryDungeon storyDungeon = continent.StoryDungeonList.Find(a => a.StoryDungeonId == m_nStoryDungeonId);

        m_trnfPopupStory.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = storyDungeon.Name;
        // The preview sprite name pads the id to three digits, so dungeon id 7 loads "dungeon_007"
        // from the "gui_popupdungeon" bundle.
        m_trnfPopupStory.Find("Display0/ImagePrev").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_popupdungeon", "dungeon_" + m_nStoryDungeonId.ToString("000"));

        // There are three cases. If the server playCount is below the limit, the limit text shows
        // that count in white. Otherwise, if the local PlayCount minus 3 is below the limit, it
        // shows that reduced count in white. Otherwise the text turns red and the dungeon card
        // gets its overlays. For example, with a limit of 3 and a server count of 3, a local
        // PlayCount of 5 gives 5 - 3 = 2, which is below 3, so the text shows 2 in white.
        if (storyDungeonInfoResponseBody.playCount < Config.instance.GameConfig.StoryDungeonEnterCount)
        {
            m_trnfPopupStory.Find("Display0/ImageLimit/TextValue").GetComponent<Text>().text = "<color=#FFFFFFFF>" + string.Format(Config.instance.Dic["A07_TXT_004"], storyDungeonInfoResponseBody.playCount, Config.instance.GameConfig.StoryDungeonEnterCount) + "</color>";
        }
        else if (storyDungeon.PlayCount - 3 < Config.instance.GameConfig.StoryDungeonEnterCount)
        {
            m_trnfPopupStory.Find("Display0/ImageLimit/TextValue").GetComponent<Text>().text = "<color=#FFFFFFFF>" + string.Format(Config.instance.Dic["A07_TXT_004"], storyDungeon.PlayCount - 3, Config.instance.GameConfig.StoryDungeonEnterCount) + "</color>";
        }
        else
        {
            // This checks each child grid in turn for "Grid{i}/Card{id}" and stops at the first
            // hit. The card must exist in some grid, because it is dereferenced right after the
            // loop.
            Transform card = null;
            for (int i = 0; i < m_ParentStoryDungeon.childCount && card == null; i++)
                card = m_ParentStoryDungeon.Find("Grid" + i + "/Card" + m_nStoryDungeonId);

            card.Find("ImagePanel").gameObject.SetActive(true);
            card.Find("ImageClear").gameObject.SetActive(true);

            m_trnfPopupStory.Find("Display0/ImageLimit/TextValue").GetComponent<Text>().text = "<color=#FF0000FF>" + string.Format(Config.instance.Dic["A07_TXT_004"], storyDungeon.PlayCount - 3, Config.instance.GameConfig.StoryDungeonEnterCount) + "</color>";
        }

        // The toast appears on every update whose response has abnormalPlayRewarded set, not only
        // on the first one.
        if (storyDungeonInfoResponseBody.abnormalPlayRewarded) {
            m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_116"], 0, ToastPosition.Center);
        }

        // The default difficulty toggle is chosen only on the first update after
        // m_bStoryDungeonPopupInit is set, so later refreshes keep the user's selection.
        if (m_bStoryDungeonPopupInit) {
            m_bStoryDungeonPopupInit = false;

            int nDifficulty = storyDungeonInfoResponseBody.lastDifficulty;

            // When lastDifficulty is 3, the toggles are left untouched. Otherwise all three are
            // cleared first, so only the chosen toggle ends up on.
            if(nDifficulty != 3)
            {
                m_trnfPopupStory.Find("Display0/Toggles/Toggle1").GetComponent<Toggle>().isOn = false;
                m_trnfPopupStory.Find("Display0/Toggles/Toggle2").GetComponent<Toggle>().isOn = false;
                m_trnfPopupStory.Find("Display0/Toggles/Toggle3").GetComponent<Toggle>().isOn = false;

                // A lastDifficulty of 0 or -1 falls back to Toggle1. A value of 1 or 2 selects
                // Toggle1 or Toggle2 by name.
                if (nDifficulty == 0 || nDifficulty == -1)
                    m_trnfPopupStory.Find("Display0/Toggles/Toggle1").GetComponent<Toggle>().isOn = true;
                else
                    m_trnfPopupStory.Find("Display0/Toggles/Toggle" + nDifficulty).GetComponent<Toggle>().isOn = true;
            }
        }

        // The entry for m_nDifficulty must exist. Its grade is reset to 0 before the scan, so a
        // grade from an earlier response or difficulty does not carry over.
        StoryDungeonDifficulty storyDungeonDifficulty = storyDungeon.StoryDungeonDifficultyList.Find(a => a.Difficulty == m_nDifficulty);

        storyDungeonDifficulty.SetDungeonClearGradeId(0);

        // For the matching difficulty, BestPlayTime is copied from the record. If that time is
        // below SweepLimitTime, the grade becomes 1 and the scan stops. For example, a limit of
        // 180 and a best time of 150 give grade 1, which later enables the sweep button.
        for (int i = 0; i < storyDungeonInfoResponseBody.myBestRecords.Length; i++)
        {
            if (storyDungeonInfoResponseBody.myBestRecords[i].difficulty == m_nDifficulty)
            {
                storyDungeonDifficulty.BestPlayTime = storyDungeonInfoResponseBody.myBestRecords[i].bestPlayTime;
            }
            if (storyDungeonInfoResponseBody.myBestRecords[i].difficulty == m_nDifficulty && storyDungeonInfoResponseBody.myBestRecords[i].bestPlayTime < storyDungeonDifficulty.SweepLimitTime)
            {
                storyDungeonDifficulty.SetDungeonClearGradeId(1);
                break;
            }
        }

        TimeSpan timeSpan = TimeSpan.FromSeconds(storyDungeonDifficulty.SweepLimitTime);

        // "n0" formats the recommended power with group separators and no decimals under the
        // current culture, so 12345 shows as "12,345" in an English culture.
        m_trnfPopupStory.Find("Display0/TextList/TextRequire/Text1").GetComponent<Text>().text = string.Empty;
        m_trnfPopupStory.Find("Display0/TextList/TextPower/Text1").GetComponent<Text>().text = storyDungeonDifficulty.RecommandPower.ToString("n0");

        // In the loop, every non-matching record writes the placeholder text (A07_TXT_117), and a
        // match overwrites it and breaks. The line therefore shows a record only if some entry has
        // the selected difficulty; an empty array gets the same placeholder through the else
        // branch.
        if (storyDungeonInfoResponseBody.bestRecords.Length > 0)
        {
            for (int i = 0; i < storyDungeonInfoResponseBody.bestRecords.Length; i++)
            {
                if (storyDungeonInfoResponseBody.bestRecords[i].difficulty == m_nDifficulty)
                {
                    // Text2 is cleared so the placeholder from an earlier non-matching record or
                    // an earlier call does not remain beside the record.
                    m_trnfPopupStory.Find("Display1/ImageLine0/Text/Text2").GetComponent<Text>().text = null;
                    m_trnfPopupStory.Find("Display1/ImageLine0/Text/Text0").GetComponent<Text>().text = storyDungeonInfoResponseBody.bestRecords[i].name;
                    // bestPlayTime is taken as seconds, and only the minute, second and
                    // millisecond parts are passed. For 125.5 seconds they format as "02", "05"
                    // and "500", because "00" pads but does not truncate. Hours are dropped, so
                    // 3725 seconds shows 2 minutes.
                    TimeSpan bestTimeSpan = TimeSpan.FromSeconds(storyDungeonInfoResponseBody.bestRecords[i].bestPlayTime);
                    m_trnfPopupStory.Find("Display1/ImageLine0/Text/Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A07_TXT_047"], bestTimeSpan.Minutes.ToString("00"), bestTimeSpan.Seconds.ToString("00"), bestTimeSpan.Milliseconds.ToString("00"));
                    break;
                }
                else
                {
                    m_trnfPopupStory.Find("Display1/ImageLine0/Text/Text0").GetComponent<Text>().text = null;
                    m_trnfPopupStory.Find("Display1/ImageLine0/Text/Text1").GetComponent<Text>().text = null;
                    m_trnfPopupStory.Find("Display1/ImageLine0/Text/Text2").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_117"];
                }
            }
        }
        else
        {
            m_trnfPopupStory.Find("Display1/ImageLine0/Text/Text0").GetComponent<Text>().text = null;
            m_trnfPopupStory.Find("Display1/ImageLine0/Text/Text1").GetComponent<Text>().text = null;
            m_trnfPopupStory.Find("Display1/ImageLine0/Text/Text2").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_117"];
        }

        // The own-record line follows the same match-or-placeholder scan. It shows the selected
        // character's name instead of a name from the record.
        if (storyDungeonInfoResponseBody.myBestRecords.Length > 0)
        {
            for (int i = 0; i < storyDungeonInfoResponseBody.myBestRecords.Length; i++)
            {
                if (storyDungeonInfoResponseBody.myBestRecords[i].difficulty == m_nDifficulty)
                {
                    m_trnfPopupStory.Find("Display1/ImageLine1/Text/Text2").GetComponent<Text>().text = null;
                    m_trnfPopupStory.Find("Display1/ImageLine1/Text/Text0").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Name;
                    TimeSpan bestTimeSpan = TimeSpan.FromSeconds(storyDungeonInfoResponseBody.myBestRecords[i].bestPlayTime);
                    m_trnfPopupStory.Find("Display1/ImageLine1/Text/Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A07_TXT_048"], bestTimeSpan.Minutes.ToString("00"), bestTimeSpan.Seconds.ToString("00"), bestTimeSpan.Milliseconds.ToString("00"));
                    break;
                }
                else
                {
                    m_trnfPopupStory.Find("Display1/ImageLine1/Text/Text0").GetComponent<Text>().text = null;
                    m_trnfPopupStory.Find("Display1/ImageLine1/Text/Text1").GetComponent<Text>().text = null;
                    m_trnfPopupStory.Find("Display1/ImageLine1/Text/Text2").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_117"];
                }
            }
        }
        else
        {
            m_trnfPopupStory.Find("Display1/ImageLine1/Text/Text0").GetComponent<Text>().text = null;
            m_trnfPopupStory.Find("Display1/ImageLine1/Text/Text1").GetComponent<Text>().text = null;
            m_trnfPopupStory.Find("Display1/ImageLine1/Text/Text2").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_117"];
        }

        // The reward list always reflects the currently selected difficulty, not lastDifficulty.
        InstantiateRewardList(m_ParentStoryPopup, storyDungeonDifficulty.StoryDungeonAvailableRewardList);

        // Button state is decided from the local storyDungeon.PlayCount, while the limit text
        // above starts from the server playCount. Below the limit, Button1 gets the normal enter
        // label and Button0 (sweep) is interactive only when the grade is 1. Otherwise sweep is
        // disabled and Button1 gets the alternate label.
        if (storyDungeon.PlayCount < Config.instance.GameConfig.StoryDungeonEnterCount)
        {
            m_trnfPopupStory.Find("Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_035"];

            if (storyDungeonDifficulty.StoryDungeonClearGradeId == 1)
                m_trnfPopupStory.Find("Buttons/Button0").GetComponent<Button>().interactable = true;
            else
                m_trnfPopupStory.Find("Buttons/Button0").GetComponent<Button>().interactable = false;
        }
        else
        {
            m_trnfPopupStory.Find("Buttons/Button0").GetComponent<Button>().interactable = false;
            m_trnfPopupStory.Find("Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_137"];
        }

        // Listeners are cleared before each add, so repeated updates replace the handler instead
        // of stacking it. The lambda captures this call's response body and storyDungeon.
        m_trnfPopupStory.Find("Buttons/Button0").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfPopupStory.Find("Buttons/Button0").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The _isReceive guard drops clicks until the popup has been filled. In this file the
            // flag is set true only at the end of UpdateStoryDungeonInfo. It is cleared on the
            // first accepted click, so rapid taps send one sweep per update.
            if (!_isReceive)
            {
                return;
            }
            _isReceive = false;

            // The check uses the server playCount captured when the popup was filled. If the limit
            // is already reached, _isReceive stays false, and Button0 ignores clicks until the
            // next update.
            if(storyDungeonInfoResponseBody.playCount < Config.instance.GameConfig.StoryDungeonEnterCount)
            {
                Transform card = null;
                int parentCount = m_ParentStoryDungeon.childCount;

                // This updates the matching card's play-count label to the count after this sweep,
                // without waiting for the server.
                for (int i = 0; i < parentCount; i++)
                {
                    card = m_ParentStoryDungeon.Find("Grid" + i + "/Card" + storyDungeon.StoryDungeonId);
                    if (card != null)
                    {
                        string strPlayCountText = string.Empty;
                        int nPlayCount = storyDungeonInfoResponseBody.playCount + 1;
                        // The count is raised by one first. If the result reaches 3, the
                        // A07_TXT_136 prefix is added and 3 is subtracted. A playCount of 2
                        // becomes 3, which shows as the prefix plus 0. A playCount of 0 becomes 1
                        // with no prefix.
                        if (nPlayCount >= 3)
                        {
                            strPlayCountText = Config.instance.Dic["A07_TXT_136"];
                            nPlayCount -= 3;
                        }
                        card.Find("PlayCount").GetComponent<Text>().text = strPlayCountText + string.Format(Config.instance.Dic["A07_TXT_130"], nPlayCount, Config.instance.GameConfig.StoryDungeonEnterCount);
                        break;
                    }
                }
                // The sweep request carries the dungeon id and difficulty stored on the control,
                // not values captured when the listener was added.
                StoryDungeonSweepEvent.Invoke(m_nStoryDungeonId, m_nDifficulty);
            }
            else
            {
                m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_017"], 0, ToastPosition.Center);
            }
        });

        m_trnfPopupStory.Find("Buttons/Button1").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfPopupStory.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Below the limit, Button1 enters directly. At or above it, an additional entry needs
            // an item, and the player must confirm first.
            if(storyDungeonInfoResponseBody.playCount < Config.instance.GameConfig.StoryDungeonEnterCount)
            {
                OnClickEnterStoryDungeon(storyDungeonInfoResponseBody.playCount);
            }
            else
            {
                string strDifficulty = string.Empty;

                // The additional-entry row is matched by the current difficulty and by Turn equal
                // to playCount minus 2, so a playCount of 3 looks up Turn 1. A matching row must
                // exist, because enter.ItemId is read without a check.
                StoryDungeonAdditionalEnter enter = Config.instance.StoryDungeonAdditionalEnterList.Find(match => match.Difficulty == m_nDifficulty && match.Turn == storyDungeonInfoResponseBody.playCount - 2);

                // The item count is read when Button1 is clicked, before the dialog opens. The
                // confirm callback uses this captured value rather than a fresh count.
                int nEnterItemCount = Config.instance.SelectedPlayCharacter.GetItemCount(enter.ItemId);

                // Difficulties 1 to 3 map to their labels. Any other value leaves the difficulty
                // part of the confirm text empty.
                switch (m_nDifficulty)
                {
                    case 1: strDifficulty = Config.instance.Dic["A07_TXT_006"]; break;
                    case 2: strDifficulty = Config.instance.Dic["A07_TXT_007"]; break;
                    case 3: strDifficulty = Config.instance.Dic["A07_TXT_008"]; break;
                    default : break;
                }
                // The confirm text names the required item, the dungeon and the difficulty. The
                // item must be present in ItemList, because its Name is read directly.
                m_GameUI.Confirm(string.Format(Config.instance.Dic["A07_TXT_138"], Config.instance.ItemList.Find(a => a.ItemId == enter.ItemId).Name, storyDungeon.Name, strDifficulty), Config.instance.Dic["A03_BTN_011"], Config.instance.Dic["A03_BTN_012"], () =>
                {
                    // Entry needs at least one item. A count of zero or less shows a toast instead
                    // of entering.
                    if (nEnterItemCount <= 0)
                    {
                        m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_139"], 0, ToastPosition.Center);
                    }
                    else
                    {
                        OnClickEnterStoryDungeon(storyDungeonInfoResponseBody.playCount);
                    }
                });
            }
        });
        // The popup is shown before the sweep button is armed, so the guard opens only after every
        // field and listener has been set.
        m_trnfPopupStory.gameObject.SetActive(true);
        _isReceive = true;
    }

    /// <summary>
    /// Called after a sweep. It scans every continent and updates the count on every story dungeon
    /// whose id matches, without stopping at the first match. It then raises StoryDungeonInfoEvent
    /// for the same id and refreshes the dungeon notice and the assignment UI.
    /// </summary>
    public void UpDateStoryDungeonSweep()
    {
        for (int i = 0; i < Config.instance.ContinentList.Count; i++)
        {
            for (int j = 0; j < Config.instance.ContinentList[i].StoryDungeonList.Count; j++)
            {
                if (Config.instance.ContinentList[i].StoryDungeonList[j].StoryDungeonId == m_nStoryDungeonId)
                    Config.instance.ContinentList[i].StoryDungeonList[j].UpdateStoryDungeonCount();
            }
        }

        StoryDungeonInfoEvent.Invoke(m_nStoryDungeonId);
        UpdateDungeonNotice();

        m_GameUI.UpdateAssignmentButton();
        m_GameUI.UpdateAssignSet(false);
    }

    /// <summary>
    /// The daily popup is opened before it is filled. Only the first entry of ExpDungeonList is
    /// used.
    /// </summary>
    public void UpdateExpDungeonInfo(ExpDungeonInfoResponseBody expDungeonInfoResponseBody)
    {
        OpenDailyDungeonPopup();

        m_trnfPopupDaily.Find("Display0/ImagePrev").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_popupdungeon", "dungeon_popup_100");

        ExpDungeon expDungeon = Config.instance.ExpDungeonList[0];

        m_trnfPopupDaily.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_NAME_030"];
        m_trnfPopupDaily.Find("Display0/ImageLimit/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_003"];

        // The limit text turns red once playCount reaches EnterCount. With an EnterCount of 2, a
        // playCount of 2 shows red and a playCount of 1 shows white.
        if (expDungeonInfoResponseBody.playCount < expDungeon.EnterCount)
            m_trnfPopupDaily.Find("Display0/ImageLimit/TextValue").GetComponent<Text>().text = "<color=#FFFFFFFF>" + string.Format(Config.instance.Dic["A07_TXT_004"], expDungeonInfoResponseBody.playCount, expDungeon.EnterCount) + "</color>";
        else
            m_trnfPopupDaily.Find("Display0/ImageLimit/TextValue").GetComponent<Text>().text = "<color=#FF0000FF>" + string.Format(Config.instance.Dic["A07_TXT_004"], expDungeonInfoResponseBody.playCount, expDungeon.EnterCount) + "</color>";

        if (expDungeonInfoResponseBody.abnormalPlayRewarded) {
            m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_116"], 0, ToastPosition.Center);
        }

        // The exp difficulty is picked by the selected character's Tradition rather than a toggle,
        // and an entry for that tradition must exist.
        ExpDungeonDifficulty expDungeonDifficulty = expDungeon.ExpDungeonDifficultyList.Find(a => a.Tradition == Config.instance.SelectedPlayCharacter.Tradition);

        m_trnfPopupDaily.Find("Display0/TextList/TextPower/Text1").GetComponent<Text>().text = expDungeonDifficulty.RecommandPower.ToString("n0");

        // Records are matched by tradition, using the same match-or-placeholder scan as the story
        // popup.
        if (expDungeonInfoResponseBody.bestRecords.Length > 0)
        {
            for (int i = 0; i < expDungeonInfoResponseBody.bestRecords.Length; i++)
            {
                if (expDungeonInfoResponseBody.bestRecords[i].tradition == Config.instance.SelectedPlayCharacter.Tradition)
                {
                    m_trnfPopupDaily.Find("Display1/ImageLine0/Text/Text2").GetComponent<Text>().text = null;
                    m_trnfPopupDaily.Find("Display1/ImageLine0/Text/Text0").GetComponent<Text>().text = expDungeonInfoResponseBody.bestRecords[i].name;
                    TimeSpan bestTimeSpan = TimeSpan.FromSeconds(expDungeonInfoResponseBody.bestRecords[i].bestPlayTime);
                    m_trnfPopupDaily.Find("Display1/ImageLine0/Text/Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A07_TXT_047"], bestTimeSpan.Minutes.ToString("00"), bestTimeSpan.Seconds.ToString("00"), bestTimeSpan.Milliseconds.ToString("00"));
                    break;
                }
                else
                {
                    m_trnfPopupDaily.Find("Display1/ImageLine0/Text/Text0").GetComponent<Text>().text = null;
                    m_trnfPopupDaily.Find("Display1/ImageLine0/Text/Text1").GetComponent<Text>().text = null;
                    m_trnfPopupDaily.Find("Display1/ImageLine0/Text/Text2").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_117"];
                }
            }
        }
        else
        {
            m_trnfPopupDaily.Find("Display1/ImageLine0/Text/Text0").GetComponent<Text>().text = null;
            m_trnfPopupDaily.Find("Display1/ImageLine0/Text/Text1").GetComponent<Text>().text = null;
            m_trnfPopupDaily.Find("Display1/ImageLine0/Text/Text2").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_117"];
        }

        if (expDungeonInfoResponseBody.myBestRecords.Length > 0)
        {
            for (int i = 0; i < expDungeonInfoResponseBody.myBestRecords.Length; i++)
            {
                if (expDungeonInfoResponseBody.myBestRecords[i].tradition == Config.instance.SelectedPlayCharacter.Tradition)
                {
                    m_trnfPopupDaily.Find("Display1/ImageLine1/Text/Text2").GetComponent<Text>().text = null;
                    m_trnfPopupDaily.Find("Display1/ImageLine1/Text/Text0").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Name;
                    TimeSpan bestTimeSpan = TimeSpan.FromSeconds(expDungeonInfoResponseBody.myBestRecords[i].bestPlayTime);
                    m_trnfPopupDaily.Find("Display1/ImageLine1/Text/Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A07_TXT_048"], bestTimeSpan.Minutes.ToString("00"), bestTimeSpan.Seconds.ToString("00"), bestTimeSpan.Milliseconds.ToString("00"));
                    break;
                }
                else
                {
                    m_trnfPopupDaily.Find("Display1/ImageLine1/Text/Text0").GetComponent<Text>().text = null;
                    m_trnfPopupDaily.Find("Display1/ImageLine1/Text/Text1").GetComponent<Text>().text = null;
                    m_trnfPopupDaily.Find("Display1/ImageLine1/Text/Text2").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_117"];
                }
            }
        }
        else
        {
            m_trnfPopupDaily.Find("Display1/ImageLine1/Text/Text0").GetComponent<Text>().text = null;
            m_trnfPopupDaily.Find("Display1/ImageLine1/Text/Text1").GetComponent<Text>().text = null;
            m_trnfPopupDaily.Find("Display1/ImageLine1/Text/Text2").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_117"];
        }

        InstantiateRewardList(m_ParentDailyPopup, expDungeonDifficulty.ExpDungeonAvailableRewardList);
        // The handler enters with the playCount captured from this response.
        m_trnfPopupDaily.Find("Buttons/Button0").GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickEnterExpDungeon(expDungeonInfoResponseBody.playCount);
        });
    }

    /// <summary>
    /// Mirrors the exp method, using the first GoldDungeonList entry and its own preview sprite and
    /// title. Unlike the exp and story methods, it has no abnormal-play toast.
    /// </summary>
    public void UpdateGoldDungeonInfo(GoldDungeonInfoResponseBody goldDungeonInfoResponseBody)
    {
        OpenDailyDungeonPopup();

        m_trnfPopupDaily.Find("Display0/ImagePrev").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_popupdungeon", "dungeon_popup_101");

        GoldDungeon goldDungeon = Config.instance.GoldDungeonList[0];

        m_trnfPopupDaily.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_NAME_031"];
        m_trnfPopupDaily.Find("Display0/ImageLimit/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_003"];

        if (goldDungeonInfoResponseBody.playCount < goldDungeon.EnterCount)
            m_trnfPopupDaily.Find("Display0/ImageLimit/TextValue").GetComponent<Text>().text = "<color=#FFFFFFFF>" + string.Format(Config.instance.Dic["A07_TXT_004"], goldDungeonInfoResponseBody.playCount, goldDungeon.EnterCount) + "</color>";
        else
            m_trnfPopupDaily.Find("Display0/ImageLimit/TextValue").GetComponent<Text>().text = "<color=#FF0000FF>" + string.Format(Config.instance.Dic["A07_TXT_004"], goldDungeonInfoResponseBody.playCount, goldDungeon.EnterCount) + "</color>";

        // The gold difficulty is also chosen by the selected character's Tradition, and an entry
        // for that tradition must exist.
        GoldDungeonDifficulty goldDungeonDifficulty = goldDungeon.GoldDungeonDifficultyList.Find(a => a.Tradition == Config.instance.SelectedPlayCharacter.Tradition);

        m_trnfPopupDaily.Find("Display0/TextList/TextPower/Text1").GetComponent<Text>().text = goldDungeonDifficulty.RecommandPower.ToString("n0");

        // The best and own-record lines use the same match-by-tradition scan, with the placeholder
        // shown when nothing matches.
        if (goldDungeonInfoResponseBody.bestRecords.Length > 0)
        {
            for (int i = 0; i < goldDungeonInfoResponseBody.bestRecords.Length; i++)
            {
                if (goldDungeonInfoResponseBody.bestRecords[i].tradition == Config.instance.SelectedPlayCharacter.Tradition)
                {
                    m_trnfPopupDaily.Find("Display1/ImageLine0/Text/Text2").GetComponent<Text>().text = null;
                    m_trnfPopupDaily.Find("Display1/ImageLine0/Text/Text0").GetComponent<Text>().text = goldDungeonInfoResponseBody.bestRecords[i].name;
                    TimeSpan bestTimeSpan = TimeSpan.FromSeconds(goldDungeonInfoResponseBody.bestRecords[i].bestPlayTime);
                    m_trnfPopupDaily.Find("Display1/ImageLine0/Text/Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A07_TXT_047"], bestTimeSpan.Minutes.ToString("00"), bestTimeSpan.Seconds.ToString("00"), bestTimeSpan.Milliseconds.ToString("00"));
                    break;
                }
                else
                {
                    m_trnfPopupDaily.Find("Display1/ImageLine0/Text/Text0").GetComponent<Text>().text = null;
                    m_trnfPopupDaily.Find("Display1/ImageLine0/Text/Text1").GetComponent<Text>().text = null;
                    m_trnfPopupDaily.Find("Display1/ImageLine0/Text/Text2").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_117"];
                }
            }
        }
        else
        {
            m_trnfPopupDaily.Find("Display1/ImageLine0/Text/Text0").GetComponent<Text>().text = null;
            m_trnfPopupDaily.Find("Display1/ImageLine0/Text/Text1").GetComponent<Text>().text = null;
            m_trnfPopupDaily.Find("Display1/ImageLine0/Text/Text2").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_117"];
        }

        if (goldDungeonInfoResponseBody.myBestRecords.Length > 0)
        {
            for (int i = 0; i < goldDungeonInfoResponseBody.myBestRecords.Length; i++)
            {
                if (goldDungeonInfoResponseBody.myBestRecords[i].tradition == Config.instance.SelectedPlayCharacter.Tradition)
                {
                    m_trnfPopupDaily.Find("Display1/ImageLine1/Text/Text2").GetComponent<Text>().text = null;
                    m_trnfPopupDaily.Find("Display1/ImageLine1/Text/Text0").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Name;
                    TimeSpan bestTimeSpan = TimeSpan.FromSeconds(goldDungeonInfoResponseBody.myBestRecords[i].bestPlayTime);
                    m_trnfPopupDaily.Find("Display1/ImageLine1/Text/Text1").GetComponent<Text>().text = String.Format(Config.instance.Dic["A07_TXT_048"], bestTimeSpan.Minutes.ToString("00"), bestTimeSpan.Seconds.ToString("00"), bestTimeSpan.Milliseconds.ToString("00"));
                    break;
                }
                else
                {
                    m_trnfPopupDaily.Find("Display1/ImageLine1/Text/Text0").GetComponent<Text>().text = null;
                    m_trnfPopupDaily.Find("Display1/ImageLine1/Text/Text1").GetComponent<Text>().text = null;
                    m_trnfPopupDaily.Find("Display1/ImageLine1/Text/Text2").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_117"];
                }
            }
        }
        else
        {
            m_trnfPopupDaily.Find("Display1/ImageLine1/Text/Text0").GetComponent<Text>().text = null;
            m_trnfPopupDaily.Find("Display1/ImageLine1/Text/Text1").GetComponent<Text>().text = null;
            m_trnfPopupDaily.Find("Display1/ImageLine1/Text/Text2").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_117"];
        }

        InstantiateRewardList(m_ParentDailyPopup, goldDungeonDifficulty.GoldDungeonAvailableRewardList);
        // The handler enters with the playCount captured from this gold response.
        m_trnfPopupDaily.Find("Buttons/Button0").GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickEnterGoldDungeon(goldDungeonInfoResponseBody.playCount);
        });
    }
}
