/*
 * Drives the notice marks on the character and assignment menu buttons and runs the scene
 * transitions for the game UI. UpdateCharacterButton checks the first five hero skills and falls
 * back to the mount materials check. UpdateAssignmentButton walks the task entries:
 * GetAssignmentCount gives today's remaining uses, and GetPastAssignmentCount gives the unclaimed
 * remainder from the previous play date. LoadScene, ReloadScene and LoadSceneWithDataRoutine
 * return early while IsSceneChanging is set, then clear HUDs, popups and the active scene, unload
 * assets, load the target additively and make it active; EndSceneChange later hides the loading
 * display and restarts the notices. PanelOff and PanelOn work as a pair through
 * PanelActivationList.
 */
using System.Collections;
using System.Collections.Generic;
using ClientCommon;
using ClientCommon.PacketData;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System;
using DG.Tweening;
using System.Linq;

using Debug = UnityEngine.Debug;


public partial class GameUI : MonoBehaviour
{
    #region * * * 퀘스트 관련 * * *

    /// <summary>
    /// Shows the character button mark when any of the first five hero skills can be raised,
    /// otherwise when the mount can be upgraded. A skill is considered only when its required hero
    /// level is at or below the character's TotalLevel and it is below its max level. It then
    /// qualifies outright if its SkillDegree has reached RequiredSkillDegree; if not, it needs
    /// enough gold and magic powder. The first qualifying skill ends the loop.
    /// </summary>
    public void UpdateCharacterButton()
    {
        bool bVisible = false;

        // Indexes 0 to 4 are read directly, so AccountHeroSkillList must hold at least five
        // entries or the indexer throws.
        for (int i = 0; i < 5; i++)
        {
            AccountHeroSkill accountHeroSkill = Config.instance.SelectedPlayCharacter.AccountHeroSkillList[i];

            if (accountHeroSkill.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel)
            {
                if (accountHeroSkill.Level < accountHeroSkill.MaxHeroSkillLevel)
                {
                    if (accountHeroSkill.SkillDegree >= accountHeroSkill.RequiredSkillDegree)
                    {
                        if (accountHeroSkill.Level < accountHeroSkill.MaxHeroSkillLevel)
                        {
                            bVisible = true;
                            break;
                        }
                    }
                    else
                    {
                        // Example: RequiredGold 1000 with TotalGold 1200 passes, but
                        // RequiredMagicPowder 50 with MagicPowder 40 fails, so this skill is
                        // skipped and the loop moves on to the next one.
                        if (accountHeroSkill.RequiredGold <= Config.instance.SelectedPlayCharacter.TotalGold
                            && accountHeroSkill.RequiredMagicPowder <= Config.instance.SelectedPlayCharacter.MagicPowder
                            && accountHeroSkill.Level < accountHeroSkill.MaxHeroSkillLevel)
                        {
                            bVisible = true;
                            break;
                        }
                    }
                }
            }
        }
        // The mount lookups run only when no skill qualified, so a skill that can be upgraded is
        // enough to light the mark.
        if(bVisible == false)
        {
            bVisible = CheckMountUpgrade();
        }
        TurnCharacterButton(bVisible);
    }

    /// <summary>
    /// Returns true when the character holds enough materials for the next mount step. The current
    /// and next tier are found in MountTierList by MountTierId, and the current and next level are
    /// found in the character's own MountTier. If a next level exists, enchant materials decide the
    /// result. If the current level is the last one and a next tier exists, evolution materials
    /// decide it. A missing current tier or current level entry gives false.
    /// </summary>
    public bool CheckMountUpgrade()
    {
        // MountTier is dereferenced by the level lookups below, so a character without one stops
        // here.
        if (Config.instance.SelectedPlayCharacter.MountTier == null)
            return false;

        MountTier nowTier = Config.instance.MountTierList.Find(tier => tier.Tier == Config.instance.SelectedPlayCharacter.MountTierId);
        // Example: with MountTierId 2 this looks for tier 3; if there is no tier 3, a character at
        // the tier's last level gets false.
        MountTier nextTier = Config.instance.MountTierList.Find(tier => tier.Tier == Config.instance.SelectedPlayCharacter.MountTierId + 1);
        MountTierLevel addedTierLevel = Config.instance.SelectedPlayCharacter.MountTier.MountTierLevelList.Find(level => level.Level == Config.instance.SelectedPlayCharacter.MountLevel);
        MountTierLevel nextTierLevel = Config.instance.SelectedPlayCharacter.MountTier.MountTierLevelList.Find(level => level.Level == Config.instance.SelectedPlayCharacter.MountLevel + 1);

        if(nowTier != null && addedTierLevel != null)
        {
            if(nextTierLevel != null)
            {
                // Compares the inventory count of the current tier's enchant material with the
                // count that tier requires.
                if(Config.instance.SelectedPlayCharacter.GetInventoryItemCount(Config.instance.SelectedPlayCharacter.MountTier.EnchantMaterialItemId) >= Config.instance.SelectedPlayCharacter.MountTier.EnchantMaterialItemCount)
                { return true; }
            }
            else
            {
                //다음레벨꺼 없을때
                if(nextTier != null)
                {
                    // Both the evolution material id and its count come from the current tier, not
                    // from nextTier, which is used only as an existence check.
                    if(Config.instance.SelectedPlayCharacter.GetInventoryItemCount(Config.instance.SelectedPlayCharacter.MountTier.EvolutionMaterialItemId) >= Config.instance.SelectedPlayCharacter.MountTier.EvolutionMaterialItemCount)
                    {return true; }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Sets the assignment button's notice mark, found by its path under the right-top menu panel.
    /// SetActive is called only when the state actually changes.
    /// </summary>
    public void TurnAssignmentButton(bool bVisible)
    {
        GameObject objContentsNoticeMark = m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuAssignment/ContentsNoticeMark").gameObject;
        if (objContentsNoticeMark.activeSelf != bVisible)
        {
            objContentsNoticeMark.SetActive(bVisible);
        }
    }

    /// <summary>
    /// Does nothing while menu 9 is not activated, so the mark keeps whatever state it had.
    /// Otherwise the mark is shown when any task entry has uses left today. For entries flagged
    /// IsLastTask, it is also shown when they have an unclaimed remainder from the previous date.
    /// </summary>
    public void UpdateAssignmentButton()
    {
        if (IsMenuActivated(9) == false)
            return;

        bool bVisible = false;

        for (int i = 0; i < Config.instance.TaskEntryList.Count; i++)
        {
            int nSumCount = GetAssignmentCount(Config.instance.TaskEntryList[i]);

            if (nSumCount > 0)
            {
                bVisible = true;
                break;
            }
            // 보상이 남아있는지 검사
            else if (nSumCount == 0 && Config.instance.TaskEntryList[i].IsLastTask)
            {
                // The past count is consulted only when today's count is exactly zero.
                // GetAssignmentCount clamps negatives to zero, so this branch covers every
                // non-positive result.
                nSumCount = GetPastAssignmentCount(Config.instance.TaskEntryList[i]);
                if (nSumCount > 0)
                {
                    bVisible = true;
                    break;
                }
            }
        }

        TurnAssignmentButton(bVisible);
    }

    /// <summary>
    /// Maps a task entry's EntryId to the uses left today. Most cases subtract a play count from a
    /// limit, each gated by its own IsMenuActivated id. The tomb, trade ship and field-of-honor
    /// cases add a VIP bonus to the limit. An EntryId with no case leaves 0, and the result is
    /// clamped at zero before returning.
    /// </summary>
    public int GetAssignmentCount(TaskEntry assignment)
    {
        int nSumCount = 0;

        switch (assignment.EntryId)
        {
            case 1: // 경험치 던전
                {
                    if (IsMenuActivated(24) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        // Only the first entry of ExpDungeonList is read. Example: EnterCount 3
                        // and PlayCount 1 give 2.
                        nSumCount = Config.instance.ExpDungeonList[0].EnterCount -
                                    Config.instance.ExpDungeonList[0].PlayCount;
                    }
                }
                break;
            case 2: // 신의 기사단
                {
                    // Without a daily quest the count is 0, and CurrentRound is not touched.
                    if (Config.instance.SelectedPlayCharacter.DailyQuest == null)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        if (Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound == null || IsMenuActivated(15) == false)
                        {
                            nSumCount = 0;
                        }
                        else
                        {
                            // Rounds left are the configured round count minus the rounds already
                            // passed. Example: DailyQuestRoundCount 10 and CurrentRound.No 4 give
                            // 10 - 3 = 7.
                            nSumCount = Config.instance.GameConfig.DailyQuestRoundCount -
                                        (Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.No - 1);
                        }
                    }
                }
                break;
            case 3: // 안코우긴급토벌
                {
                    if (IsMenuActivated(13) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        int nAdditionalTombEnterCount = 0;

                        if (Config.instance.SelectedPlayCharacter.VIPLevel > 0)
                        {
                            // The VIP bonus is read only at a VIP level above zero, so
                            // GetMyVIPLevel is not called for level 0.
                            nAdditionalTombEnterCount = Config.instance.SelectedPlayCharacter.GetMyVIPLevel().AdditionalTombEnterCount;
                        }

                        // Example: EnterCount 2, a VIP bonus of 1 and PlayCount 1 give 2 + 1 - 1 =
                        // 2.
                        nSumCount = Config.instance.AnkouTomb.EnterCount + nAdditionalTombEnterCount -
                                    Config.instance.AnkouTomb.PlayCount;
                    }
                }
                break;
            case 4: // 트레이드 쉽
                {
                    if (IsMenuActivated(14) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        int nAdditionalTradeShipEnterCount = 0;

                        if (Config.instance.SelectedPlayCharacter.VIPLevel > 0)
                        {
                            nAdditionalTradeShipEnterCount = Config.instance.SelectedPlayCharacter.GetMyVIPLevel().AdditionalTradeShipEnterCount;
                        }

                        nSumCount = Config.instance.TradeShip.EnterCount + nAdditionalTradeShipEnterCount -
                                    Config.instance.TradeShip.PlayCount;
                    }
                }
                break;
            case 5: // 악마지대!
                {
                    if (Config.instance.SelectedPlayCharacter.SuppressionQuest == null)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        if (Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound == null || IsMenuActivated(16) == false)
                        {
                            nSumCount = 0;
                        }
                        else
                        {
                            // Uses the same round arithmetic as the daily quest case, with
                            // SuppressionQuestRoundCount as the limit.
                            nSumCount = Config.instance.GameConfig.SuppressionQuestRoundCount -
                                        (Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound.No - 1);
                        }
                    }
                }
                break;
            case 6: // 골드 던전
                {
                    if (IsMenuActivated(25) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        // As with the experience dungeon, only the first entry of GoldDungeonList
                        // is read.
                        nSumCount = Config.instance.GoldDungeonList[0].EnterCount - Config.instance.GoldDungeonList[0].PlayCount;
                    }
                }
                break;
            case 7: // 저주받은 동백
                {
                    if (IsMenuActivated(26) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        nSumCount = Config.instance.CursedDock.EnterCount - Config.instance.CursedDock.PlayCount;
                    }
                }
                break;
            case 8: // 왕궁으로부터의 긴급 소집령
                {
                    if (IsMenuActivated(27) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        nSumCount = 0;
                    }
                }
                break;
            case 9: // 몰려오는 권력자들의 무리
                {
                    if (IsMenuActivated(28) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        nSumCount = 0;
                    }
                }
                break;
            // Entry ids 10, 11 and 12 share one computation over every story dungeon of every
            // continent.
            case 10:
            case 11:
            case 12: // 바벨 탑
                {
                    if (IsMenuActivated(1) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        StoryDungeon storyDungeon = null;
                        int nTotalCount = 0;
                        int nPlayCount = 0;

                        for (int continentIndex = 0; continentIndex < Config.instance.ContinentList.Count; continentIndex++)
                        {
                            for (int dungeonIndex = 0; dungeonIndex < Config.instance.ContinentList[continentIndex].StoryDungeonList.Count; dungeonIndex++)
                            {
                                storyDungeon = Config.instance.ContinentList[continentIndex].StoryDungeonList[dungeonIndex];
                                // Only dungeons whose RequiredMainQuestId is strictly below the
                                // character's MainQuestId are counted. Each one adds 3 allowed
                                // plays, with its play count capped at 3. Example: two such
                                // dungeons with PlayCount 1 and 5 give a total of 6 and plays of 1
                                // + 3 = 4, so 2 are left.
                                if (storyDungeon.RequiredMainQuestId < Config.instance.SelectedPlayCharacter.MainQuestId)
                                {
                                    nTotalCount += 3;
                                    nPlayCount += storyDungeon.PlayCount < 3 ? storyDungeon.PlayCount : 3;
                                }
                            }

                            // This is reassigned after each continent from the running totals, so
                            // after the loop it holds the sum over all continents.
                            nSumCount = nTotalCount - nPlayCount;
                        }
                    }
                }
                break;
            case 13: //보스토벌
                {
                    if (IsMenuActivated(20) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        nSumCount = Config.instance.BossAnnihilation.MaxPlayCount -
                                    Config.instance.BossAnnihilation.PlayCount;
                    }
                }
                break;
            case 14: // 수련
                {
                    if (IsMenuActivated(23) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        // Counts whole multiples of 60 in RemainTime, truncated. Example: 150
                        // gives 2, and anything below 60 gives 0, so no mark.
                        nSumCount = (int)(Config.instance.ActualTraining.RemainTime / 60f);
                    }
                }
                break;
            case 15: // 아레나
                {
                    if (IsMenuActivated(21) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        nSumCount = Config.instance.Arena.MaxPlayCount -
                                    Config.instance.Arena.PlayCount;
                    }
                }
                break;
            case 16: // 비밀의 탑
                {
                    if (IsMenuActivated(45) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        nSumCount = Config.instance.SecretChamber.EnterCount - Config.instance.SecretChamber.PlayCount;
                    }
                }
                break;
            case 17:// 폴른시티
                {
                    if (IsMenuActivated(44) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        nSumCount = Config.instance.FallenCity.EnterCount -
                                    Config.instance.FallenCity.PlayCount;
                    }
                }
                break;
            case 18: // 명예의 전장
                {
                    if (IsMenuActivated(8) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        int nFieldOfHonorBuyLimitCount = 0;

                        if (Config.instance.SelectedPlayCharacter.VIPLevel > 0)
                        {
                            nFieldOfHonorBuyLimitCount = Config.instance.SelectedPlayCharacter.GetMyVIPLevel().FieldOfHonorBuyLimitCount;
                        }

                        // Free challenges plus the VIP buy limit, minus free plays. Example: 5 + 2
                        // - 3 = 4.
                        nSumCount = Config.instance.FOH.FreeChallengeCount +
                                    nFieldOfHonorBuyLimitCount -
                                    Config.instance.FOH.FreePlayCount;
                    }
                }
                break;
            case 19: //거땅
                {
                    if (IsMenuActivated(22) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        // The mining count is already what is left today (plays are taken off it).
                        nSumCount = Config.instance.GameConfig.GouthanMineMiningCount;
                    }
                }
                break;
            case 20://팀배틀
                {
                    if (IsMenuActivated(21) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        // The team battlefield is gated by menu id 21, the same id the arena case
                        // uses.
                        nSumCount = Config.instance.TeamBattlefield.MaxPlayCount - Config.instance.TeamBattlefield.PlayCount;
                    }
                }
                break;
            case 21:// 길드 팀배틀필드
                {

                    if (IsMenuActivated(21) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        // The guild battlefield counts only while the character belongs to a
                        // guild.
                        if (Config.instance.SelectedPlayCharacter.Guild == null)
                        {
                            nSumCount = 0;
                        }
                        else
                        {
                            nSumCount = Config.instance.GuildBattlefield.MaxPlayCount - Config.instance.GuildBattlefield.PlayCount;
                        }
                    }
                }
                break;
        }

        // Playing past a limit would give a negative value; clamping keeps the result at zero, and
        // UpdateAssignmentButton tests only for values above zero.
        if (nSumCount < 0)
            nSumCount = 0;

        return nSumCount;
    }

    /// <summary>
    /// Returns the unclaimed remainder from the previous play date for one task entry. It gives 0
    /// when OpenDate is null or falls on the same calendar day as the current server time.
    /// Otherwise each case returns the limit minus the last-date play count, but only while
    /// ReceivedEntryId is 0; a nonzero value gives 0. Entry ids 8 through 12 have no case here and
    /// return 0.
    /// </summary>
    public int GetPastAssignmentCount(TaskEntry assignment)
    {
        int nSumCount = 0;

        System.DateTime currentTime = Config.instance.GameConfig.GetCurrentServerTime();

        if (assignment.OpenDate == null)
            return 0;
        else
        {
            // The dates are compared as yyyy-MM-dd strings, so the time of day is ignored.
            // Example: 00:05 and 23:50 on the same date compare equal and return 0.
            if (currentTime.ToString("yyyy-MM-dd").CompareTo(assignment.OpenDate.Value.ToString("yyyy-MM-dd")) == 0)
                return 0;
        }


        switch (assignment.EntryId)
        {
            case 1: // 경험치 던전
                {
                    if (IsMenuActivated(24) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        if (assignment.ReceivedEntryId == 0)
                        {
                            // Uses PlayCountOfLastDate instead of today's PlayCount, with the same
                            // first-entry-only lookup as today's count.
                            nSumCount = Config.instance.ExpDungeonList[0].EnterCount -
                            Config.instance.ExpDungeonList[0].PlayCountOfLastDate;
                        }
                        else
                        {
                            nSumCount = 0;
                        }
                    }
                }
                break;
            case 2: // 신의 기사단
                {
                    if (IsMenuActivated(15) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        if (assignment.ReceivedEntryId == 0)
                        {

                            // A null last-date quest is treated as no progress at all, so the full
                            // DailyQuestRoundCount is left. A quest present with a null
                            // CurrentRound gives 0.
                            if (Config.instance.SelectedPlayCharacter.DailyQuestOfLastDate == null)
                            {
                                nSumCount = Config.instance.GameConfig.DailyQuestRoundCount;
                            }
                            else
                            {
                                if (Config.instance.SelectedPlayCharacter.DailyQuestOfLastDate.CurrentRound == null)
                                {
                                    nSumCount = 0;
                                }
                                else
                                {
                                    nSumCount = Config.instance.GameConfig.DailyQuestRoundCount -
                                    (Config.instance.SelectedPlayCharacter.DailyQuestOfLastDate.CurrentRound.No - 1);
                                }
                            }
                        }
                        else
                        {
                            nSumCount = 0;
                        }
                    }
                }
                break;
            case 3: // 안코우긴급토벌
                {
                    if (IsMenuActivated(13) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        if (assignment.ReceivedEntryId == 0)
                        {
                            // Unlike today's count, the previous-date count for the tomb has no
                            // VIP bonus added. The trade ship case below works the same way.
                            nSumCount = Config.instance.AnkouTomb.EnterCount -
                                        Config.instance.AnkouTomb.PlayCountOfLastDate;
                        }
                        else
                        {
                            nSumCount = 0;
                        }
                    }
                }
                break;
            case 4: // 트레이드 쉽
                {
                    if (IsMenuActivated(14) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        if (assignment.ReceivedEntryId == 0)
                        {
                            nSumCount = Config.instance.TradeShip.EnterCount -
                                        Config.instance.TradeShip.PlayCountOfLastDate;
                        }
                        else
                        {
                            nSumCount = 0;
                        }
                    }
                }
                break;
            case 5: // 악마지대!
                {
                    if (IsMenuActivated(16) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        if (assignment.ReceivedEntryId == 0)
                        {
                            // Mirrors the daily quest case: a null last-date suppression quest
                            // yields the full SuppressionQuestRoundCount.
                            if (Config.instance.SelectedPlayCharacter.SuppressionQuestOfLastDate == null)
                            {
                                nSumCount = Config.instance.GameConfig.SuppressionQuestRoundCount;
                            }
                            else
                            {
                                if (Config.instance.SelectedPlayCharacter.SuppressionQuestOfLastDate.CurrentRound == null)
                                {
                                    nSumCount = 0;
                                }
                                else
                                {
                                    nSumCount = Config.instance.GameConfig.SuppressionQuestRoundCount -
                                    (Config.instance.SelectedPlayCharacter.SuppressionQuestOfLastDate.CurrentRound.No - 1);
                                }
                            }
                        }
                        else
                        {
                            nSumCount = 0;
                        }
                    }
                }
                break;
            case 6: // 골드 던전
                {
                    if (IsMenuActivated(25) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        if (assignment.ReceivedEntryId == 0)
                        {
                            nSumCount = Config.instance.GoldDungeonList[0].EnterCount - Config.instance.GoldDungeonList[0].PlayCountOfLastDate;
                        }
                        else
                        {
                            nSumCount = 0;
                        }
                    }
                }
                break;
            case 7: // 저주받은 동백
                {
                    if (IsMenuActivated(26) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        if (assignment.ReceivedEntryId == 0)
                        {
                            nSumCount = Config.instance.CursedDock.EnterCount - Config.instance.CursedDock.PlayCountOfLastDate;
                        }
                        else
                        {
                            nSumCount = 0;
                        }
                    }
                }
                break;
            case 13: //보스토벌
                {
                    if (IsMenuActivated(20) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        if (assignment.ReceivedEntryId == 0)
                        {
                            nSumCount = Config.instance.BossAnnihilation.MaxPlayCount -
                                        Config.instance.BossAnnihilation.PlayCountOfLastDate;
                        }
                        else
                        {
                            nSumCount = 0;
                        }
                    }
                }
                break;
            case 14: // 수련
                {
                    if (IsMenuActivated(23) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        if (assignment.ReceivedEntryId == 0)
                        {
                            // Training counts as exactly 1 only when the last date had zero turns
                            // and its remaining time still equals AvailableTime, meaning it was
                            // left untouched. Otherwise nSumCount keeps its initial 0.
                            if (Config.instance.ActualTraining.ActualTrainingTurnOfLastDate == 0 &&
                                Config.instance.ActualTraining.RemainingTimeOfLastDate ==
                                Config.instance.ActualTraining.AvailableTime)
                            {
                                nSumCount = 1;
                            }
                        }
                        else
                        {
                            nSumCount = 0;
                        }
                    }
                }
                break;
            case 15: // 아레나
                {
                    if (IsMenuActivated(21) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        if (assignment.ReceivedEntryId == 0)
                        {
                            nSumCount = Config.instance.Arena.MaxPlayCount -
                                        Config.instance.Arena.PlayCountOfLastDate;
                        }
                        else
                        {
                            nSumCount = 0;
                        }
                    }
                }
                break;
            case 16:// 비밀의 탑
                {
                    if (IsMenuActivated(45) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        if (assignment.ReceivedEntryId == 0)
                        {
                            nSumCount = Config.instance.SecretChamber.EnterCount - Config.instance.SecretChamber.PlayCountOfLastDate;
                        }
                        else
                        {
                            nSumCount = 0;
                        }
                    }
                }
                break;
            case 17: // 폴른시티
                {
                    if (IsMenuActivated(44) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        if (assignment.ReceivedEntryId == 0)
                        {
                            nSumCount = Config.instance.FallenCity.EnterCount -
                                        Config.instance.FallenCity.PlayCountOfLastDate;
                        }
                        else
                        {
                            nSumCount = 0;
                        }
                    }
                }
                break;
            case 18: // 명예의 전장
                {
                    if (IsMenuActivated(8) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        if (assignment.ReceivedEntryId == 0)
                        {
                            // The previous-date field-of-honor count omits the VIP buy limit that
                            // today's count adds.
                            nSumCount = Config.instance.FOH.FreeChallengeCount - Config.instance.FOH.FreePlayCountOfLastDate;
                        }
                        else
                        {
                            nSumCount = 0;
                        }
                    }
                }
                break;
            case 19: //거땅
                {
                    if (IsMenuActivated(22) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        if (assignment.ReceivedEntryId == 0)
                        {
                            // Subtracts GouthanMine.MiningCountOfLastDate from
                            // GouthanMine.MiningCount. Today's count instead reads
                            // GameConfig.GouthanMineMiningCount.
                            nSumCount = Config.instance.GouthanMine.MiningCount - Config.instance.GouthanMine.MiningCountOfLastDate;
                        }
                        else
                        {
                            nSumCount = 0;
                        }
                    }
                }
                break;
            case 20://팀배틀
                {
                    if (IsMenuActivated(21) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        if (assignment.ReceivedEntryId == 0)
                        {
                            nSumCount = Config.instance.TeamBattlefield.MaxPlayCount - Config.instance.TeamBattlefield.PlayCountOfLastDate;
                        }
                        else
                        {
                            nSumCount = 0;
                        }
                    }
                }
                break;
            case 21:// 길드 팀배틀필드
                {
                    if (IsMenuActivated(21) == false)
                    {
                        nSumCount = 0;
                    }
                    else
                    {
                        if (Config.instance.SelectedPlayCharacter.Guild == null)
                        {
                            nSumCount = 0;
                        }
                        else
                        {
                            // The guild check comes before the received check, so a character
                            // without a guild gets 0 whatever ReceivedEntryId holds.
                            if (assignment.ReceivedEntryId == 0)
                            {
                                nSumCount = Config.instance.GuildBattlefield.MaxPlayCount - Config.instance.GuildBattlefield.PlayCountOfLastDate;
                            }
                            else
                            {
                                nSumCount = 0;
                            }
                        }
                    }
                }
                break;
        }

        // Clamped for the same reason as in GetAssignmentCount, since the last-date play count can
        // exceed the limit.
        if (nSumCount < 0)
            nSumCount = 0;

        return nSumCount;
    }


    #endregion * * * 퀘스트 관련 * * *

    /// <summary>
    /// Finishes a scene change. It hides the loading display, which also clears IsSceneChanging,
    /// and starts the in-game BGM when an InGameController exists. It then raises the scene-entry
    /// events, restarts the notice coroutines, refreshes the toggle marks and flying button, and
    /// requests market, mail and continent boss data.
    /// </summary>
    public void EndSceneChange()
    {
        EndLoadingDisplay();

        if (InGameController.Inst != null)
            ((InGame)InGameController.Inst.ControlledView).PlayStartBGM();
        
        if (EnterNewScene != null)
        {
            EnterNewScene();
            // UpdateQuestPanel is invoked only inside this check, so it is skipped when no
            // EnterNewScene handler is registered.
            UpdateQuestPanel.Invoke();

        }
        // Stopping by name before starting keeps a single NoticeFreeGacha running across repeated
        // scene changes. StopCoroutine with a string only stops coroutines that were started with
        // a string.
        StopCoroutine("NoticeFreeGacha");
        StartCoroutine("NoticeFreeGacha");
        // The stored handle lets the next scene change stop the previous enchant notice before a
        // new one starts.
        if (enchantGearCoroutine != null)
        {
            StopCoroutine(enchantGearCoroutine);
        }
        enchantGearCoroutine = StartCoroutine(NoticeEnchantGear());
        StartCoroutine(NoticePlayTimeReward());
        NoticeActiveReward();
        NoticeLoginReward();
        NoticeLevelReward();

        CheckEventNotice();
        UpdateTogglesMark();
        ChangeFlyingButton(Config.instance.SelectedPlayCharacter.IsFlying);
        SendMarketProducts();
        SendMailList();

        GetContinentBossInfo();
    }

    public void SavePreviousScene(string sSceneName)
    {
        // Only stores the name; nothing else in this code reads m_previousSceneName.
        m_previousSceneName = sSceneName;
    }

    /// <summary>
    /// Differs from ReleaseSceneData only in the flag passed to UnloadUnusedAssets. GC.Collect runs
    /// after the unload so freed managed references are reclaimed as well.
    /// </summary>
    public void ReleasePreviousSceneData()
    {
        UnloadUnusedAssets(false);
        GC.Collect();
    }

    public void ReleaseSceneData()
    {
        UnloadUnusedAssets(true);
        GC.Collect();
    }

    /// <summary>
    /// Shows the loading display and schedules EndLoadingDisplay by name after fTime seconds,
    /// through MonoBehaviour.Invoke.
    /// </summary>
    public void StartLoadingDisplayWhile(float fTime)
    {
        StartLoadingDisplay();
        Invoke("EndLoadingDisplay", fTime);
    }

    public void StartLoadingDisplay()
    {
        if (m_loadingCtrl != null)
        {
            m_loadingCtrl.StartLoading();
        }
    }

    /// <summary>
    /// IsSceneChanging is cleared even when there is no loading controller. This is how the flag
    /// set by FirstLoadScene, which never clears it itself, gets reset.
    /// </summary>
    public void EndLoadingDisplay()
    {
        if (m_loadingCtrl != null)
        {
            m_loadingCtrl.EndLoading();
        }
        IsSceneChanging = false;
    }

    public void SetLoadingProgressValue(float value)
    {
        if (m_loadingCtrl != null)
        {
            // Forwards the value along with a fixed second argument of 2f.
            m_loadingCtrl.SetProgressValue(value, 2f);
        }
    }

    // 이동키 비활성화
    private void LockMovement()
    {
        // EventSystem.current is used without a null check, so an EventSystem must exist when
        // movement is locked. The joystick is reset and the EventSystem is disabled and re-enabled
        // within this single call.
        var eventSys = EventSystem.current;

        IsMovable = false;
        m_trnfCanvas.Find("JoystickImg").GetComponent<CJoyStick>().Reset();
        eventSys.enabled = false;
        eventSys.enabled = true;
    }

    // 이동키 활성화
    private void ReleaseMovement()
    {
        // Only restores the flag; the joystick reset by LockMovement is not touched here.
        IsMovable = true;
    }

    private void ClearSoundControllerEvents()
    {
        // BGM events are cleared only after the SoundController has been initialized.
        if (SoundController.Instance.Initialized == true)
        {
            SoundController.Instance.ClearBgmEvents();
        }
    }

    #region * * * 팝업 관련 * * *

    /// <summary>
    /// 팝업 정리
    /// </summary>
    public void ClearPopup()
    {
        // Resets the popup counter, raises PopupClear for every subscribed popup, and then closes
        // the buff popup directly, since it is handled apart from that event.
        m_nPopup = 0;

        if (PopupClear != null)
        {
            PopupClear();
        }
        CloseBuffPopup();
    }
    #endregion * * * 팝업 관련 * * *

    /// <summary>
    /// Scene 로딩
    /// </summary>
    /// <param name="sSceneName"></param>
    /// <returns></returns>
    public IEnumerator LoadScene(string sSceneName)
    {
        // m_bOpenDeadPopup is set before the guard, so even a call rejected because a change is in
        // progress sets it. The coroutine then clears the current scene's objects, HUDs, popups
        // and selected hero, unloads the active scene and assets, and loads the target additively.
        // After the load it shows any pending dead tip or dungeon popup and handles a pending trip
        // to the variety market.
        m_bOpenDeadPopup = true;
        if (IsSceneChanging == true)
            yield break;
        IsSceneChanging = true;

        fTime = Time.time;

        Debug.Log("Start LoadScene : " + sSceneName);
        m_loadingCtrl.StartLoading();

        m_trnfPanelGame2.Find("ImageMarble").gameObject.SetActive(false);
        if (InGameController.Inst != null)
            InGameController.Inst.ResetObjects();
        ClearAllHUDs();
        m_nPopup = 0;

        if (ExitScene != null)
            ExitScene();
        if (PopupClear != null)
        {
            PopupClear();
            // The luxury shop popup is closed through its own handler, but only when PopupClear
            // has subscribers and the popup controller exists.
            if (m_popLuxuryShopCtrl != null)
                OnCloseLuxuryMarketPopup();
        }
        CloseTargetPlayerInfo();
        m_selectedAccountHero = null;
        
        // Town, Region, Abyss and the a01_pvp_01 scene always close the dungeon panel. Any other
        // target closes it only when its name matches some story dungeon's SceneName.
        if (sSceneName.Contains("Town") || sSceneName.Contains("Region") || sSceneName.Contains("Abyss") || sSceneName.Contains("a01_pvp_01"))
        {
            if (m_DungeonUI != null)
                CloseDungeonPanel();
        }
        else
        {
            for (int i = 0; i < Config.instance.ContinentList.Count; i++)
            {
                for (int j = 0; j < Config.instance.ContinentList[i].StoryDungeonList.Count; j++)
                {
                    if (sSceneName.CompareTo(Config.instance.ContinentList[i].StoryDungeonList[j].SceneName) == 0)
                    {
                        if (m_DungeonUI != null)
                            CloseDungeonPanel();
                        // This break leaves only the inner loop, so the other continents are still
                        // searched.
                        break;
                    }
                }
            }
        }
        string sName = SceneManager.GetActiveScene().name;

        // The current active scene is unloaded first. Because the next scene is loaded additively,
        // scenes that are not active, such as the one holding this UI, stay loaded.
        SceneManager.UnloadScene(sName);

        if (m_minimapCtrl != null)
        {
            m_minimapCtrl.Terminate();
        }

        // Runs after the old scene is unloaded and before the new load starts, so the outgoing
        // scene's assets can be released first.
        UnloadUnusedAssets(true); // 씬 로딩 전에 unload
        GC.Collect();

        // Location is read before the new scene loads, so it is the location being left. BGM is
        // paused only when leaving a Region for a scene that is neither Town nor Region-named;
        // moving from Region to Town keeps the music playing.
        if(InGameController.Inst.Location == PlayerLocation.Region)
        {
            if (sSceneName != "Town" && !sSceneName.Contains("Region"))
                SoundController.Instance.PauseBgm(SoundController.Instance.PlayingBGMKey);
        }

        AsyncOperation async = SceneManager.LoadSceneAsync(sSceneName, LoadSceneMode.Additive);
        yield return async;
        // The newly loaded additive scene becomes active, so GameObjects created from now on are
        // placed in it.
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(sSceneName));
        Debug.Log("End LoadScene : " + (Time.time - fTime));
        // The flag is cleared here, before ReleasePreviousSceneData and the post-load popups, so a
        // new load can start while those run.
        IsSceneChanging = false;


        yield return new WaitUntil(() => async.isDone);

        ReleasePreviousSceneData();

        // On arrival in a Town or Region scene, at most one follow-up is shown, checked in this
        // order: the low-level dead tip, the high-level dead tip, then the dungeon popup when
        // SucceededStoryDungeonId is nonzero. Other scenes discard both pending dead tips instead.
        if (sSceneName.Contains("Town") || sSceneName.Contains("Region"))
        {
            if (m_DeadTipLowLevelEntry != null)
            {
                ShowDeadTipLowLevel();
            }
            else if (m_DeadTipHighLevelEntry != null)
            {
                ShowDeadTipHighLevel();
            }
            else if (Config.instance.SelectedPlayCharacter.SucceededStoryDungeonId != 0)
            { 
                OpenDungeonPopup();
            }  
        }
        else
        {
            m_DeadTipLowLevelEntry = null;
            m_DeadTipHighLevelEntry = null;
        }

        // When a variety market trip is pending, the training popup is closed first. A Town target
        // clears the flag and opens the market with argument 2. A Region target calls
        // TeleportTownDelay and leaves the flag set, so a later LoadScene into a Town scene opens
        // the market.
        if (m_bGoToVarietyMarket)
        {
            if (m_popTrainingCtrl != null)
                OnCloseTrainingPopup();
            
            if (sSceneName.Contains("Town"))
            {
                m_bGoToVarietyMarket = false;
                OpenVarietyMarketPopup(2);
            }
            else if (sSceneName.Contains("Region"))
            {
                TeleportTownDelay(m_bGoToVarietyMarket);
            }
        }
    }

    /// <summary>
    /// 현재 Scene을 Reload함.
    /// </summary>
    /// <param name="sSceneName"></param>
    /// <returns></returns>
    public IEnumerator ReloadScene(string sSceneName)
    {
        // Reloads a scene with the same teardown as LoadScene, with some differences. It does not
        // set m_bOpenDeadPopup or search story dungeons, and it passes false to
        // UnloadUnusedAssets. After activation it sends the town entry to the server and
        // subscribes OnUpdateMainQuest when a main quest exists.
        if (IsSceneChanging == true)
            yield break;
        IsSceneChanging = true;

        fTime = Time.time;

        Debug.Log("Start LoadScene : " + sSceneName);
        m_loadingCtrl.StartLoading();

        if (InGameController.Inst != null)
            InGameController.Inst.ResetObjects();
        ClearAllHUDs();

        if (ExitScene != null) 
            ExitScene();
        m_nPopup = 0;
        if (PopupClear != null)
            PopupClear();

        // Unlike LoadScene, this list does not include a01_pvp_01, and other scene names never
        // close the dungeon panel here.
        if (sSceneName.Contains("Town") || sSceneName.Contains("Region") || sSceneName.Contains("Abyss"))
        {
            if (m_DungeonUI != null)
                CloseDungeonPanel();
        }

        string sName = SceneManager.GetActiveScene().name;
        SceneManager.UnloadScene(sName);

        if (m_minimapCtrl != null)
        {
            m_minimapCtrl.Terminate();
        }

        UnloadUnusedAssets(false); // 씬 로딩 전에 unload
        GC.Collect();


        if (InGameController.Inst.Location == PlayerLocation.Region)
        {
            if (sSceneName != "Town" && !sSceneName.Contains("Region"))
                SoundController.Instance.PauseBgm(SoundController.Instance.PlayingBGMKey);
        }

        AsyncOperation async = SceneManager.LoadSceneAsync(sSceneName, LoadSceneMode.Additive);
        yield return async;
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(sSceneName));
        Debug.Log("End LoadScene : " + (Time.time - fTime));


        // The town entry is sent only after the scene is active, and IsSceneChanging is cleared
        // right after it.
        _controller.SendEnterTown();
        IsSceneChanging = false;
        // The main quest update handler is attached only when the character has a main quest.
        if (Config.instance.SelectedPlayCharacter.MainQuest != null) 
            Config.instance.SelectedPlayCharacter.MainQuest.UpdateMainQuest += OnUpdateMainQuest;
        yield return new WaitUntil(() => async.isDone);

        ReleasePreviousSceneData();
    }

    /// <summary>
    /// 최초 진입 Scene 로딩
    /// </summary>
    /// <param name="sSceneName"></param>
    /// <returns></returns>
    public IEnumerator FirstLoadScene(string sSceneName)
    {
        // Used for the first scene. It has no IsSceneChanging guard, does not unload any existing
        // scene and does not free assets. It sets IsSceneChanging but leaves it set;
        // EndLoadingDisplay later clears it.
        m_nPopup = 0;

        fTime = Time.time;

        Debug.Log("Start LoadScene : " + sSceneName);

        if (SoundController.Instance.Initialized == true)
        {
            // The AudioListener is enabled only once the SoundController has been initialized.
            SoundController.Instance.AudioListener.enabled = true;
        }

        IsSceneChanging = true;
        m_loadingCtrl.StartLoading();

        AsyncOperation async = SceneManager.LoadSceneAsync(sSceneName, LoadSceneMode.Additive);
        yield return async;
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(sSceneName));

        Debug.Log("End LoadScene : " + (Time.time - fTime));

        // The town entry and the training check run only after the loaded scene is active.
        _controller.SendEnterTown();
        CheckPlayerTraining();
    }

    /// <summary>
    /// 전투 Scene 로딩
    /// </summary>
    /// <param name="sSceneName"></param>
    /// <param name="myAccountHero"></param>
    /// <param name="accountHeroes"></param>
    /// <param name="monsters"></param>
    /// <param name="dropObjects"></param>
    public void LoadSceneWithData(string sSceneName, string sSceneViewName, PDAccountHero myAccountHero, PDAccountHero[] accountHeroes, PDMonsterInstance[] monsters, PDDropObject[] dropObjects)
    {
        // Starts the coroutine, so callers can trigger a data-carrying scene load without running
        // a coroutine themselves.
        StartCoroutine(LoadSceneWithDataRoutine(sSceneName, sSceneViewName, myAccountHero, accountHeroes, monsters, dropObjects));
    }
    /// <summary>
    /// Loads a battle scene and then hands the server-sent hero, monster and drop data to that
    /// scene's InGameController. The handoff happens after the scene is active and its objects
    /// exist.
    /// </summary>
    private IEnumerator LoadSceneWithDataRoutine(string sSceneName, string sSceneViewName, PDAccountHero myAccountHero, PDAccountHero[] accountHeroes, PDMonsterInstance[] monsters, PDDropObject[] dropObjects)
    {
        if (IsSceneChanging == true)
            yield break;
        fTime = Time.time;

        IsSceneChanging = true;
        Debug.Log("Start LoadScene");
        m_loadingCtrl.StartLoading();

        if (InGameController.Inst != null)
            InGameController.Inst.ResetObjects();

        ClearAllHUDs();

        if (ExitScene != null)
            ExitScene();
        m_nPopup = 0;
        if (PopupClear != null)
            PopupClear();

        string sName = SceneManager.GetActiveScene().name;
        // The GameUI scene is made active before the unload, so the scene being unloaded is no
        // longer the active one.
        SceneManager.SetActiveScene(SceneManager.GetSceneByName("GameUI"));
        SceneManager.UnloadScene(sName);

        if (m_minimapCtrl != null)
        {
            m_minimapCtrl.Terminate();
        }

        UnloadUnusedAssets(false);
        GC.Collect();

        AsyncOperation async = SceneManager.LoadSceneAsync(sSceneName, LoadSceneMode.Additive);
        yield return async;
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(sSceneName));

        Debug.Log("End LoadScene : " + (Time.time - fTime));

        // The loaded scene must contain an InGame component whose Controller is an
        // InGameController, because both are dereferenced and cast without checks.
        InGame inGame = GameObject.FindObjectOfType<InGame>();
        InGameController inGameCtrl = (InGameController)inGame.Controller;
        inGameCtrl.ReceiveEnterPlayer(myAccountHero, accountHeroes, monsters, dropObjects);
        // The flag is cleared only after the player data has been passed on, unlike LoadScene,
        // which clears it right after activation.
        IsSceneChanging = false;
    }

    public void StartLoadScene()
    {
        // Does nothing when the active scene is already build index 0. Otherwise it frees assets
        // and loads index 0 in single mode, which unloads every other loaded scene, this UI's
        // scene included.
        if (SceneManager.GetActiveScene().buildIndex != 0)
        {
            UnloadUnusedAssets(false);
            GC.Collect();
            SceneManager.LoadScene(0);
        }
    }

    public void ToggleMainCamera(bool bVisible)
    {
    }

    /// <summary>
    /// Hiding saves the main camera's culling mask and sets it to 0, so the camera renders no
    /// layers; showing restores the saved mask. A saved mask of 0 is treated as nothing saved, so
    /// showing before any hide returns without change.
    /// </summary>
    public void ToggleMainCameraTemp(bool bVisible)
    {
        if (bVisible == true)
        {
            if (m_nCurMask == 0)
                return;
            Camera.main.cullingMask = m_nCurMask;
        }
        else
        {
            m_nCurMask = Camera.main.cullingMask;
            Camera.main.cullingMask = 0;
        }
    }

    // 패널 끔
    public void PanelOff()
    {
        // The list is cleared first so that index i records the activeSelf of canvas child i,
        // which is the mapping PanelOn relies on.
        PanelActivationList.Clear();
        for (int i = 0; i < m_trnfCanvas.childCount; i++)
        {
            PanelActivationList.Add(m_trnfCanvas.GetChild(i).gameObject.activeSelf);
            m_trnfCanvas.GetChild(i).gameObject.SetActive(false);
        }
    }

    // 패널 켬
    public void PanelOn()
    {
        for (int i = 0; i < m_trnfCanvas.childCount; i++)
        {
            // Only children that were active when PanelOff ran and are inactive now get
            // re-enabled. PanelOff must have run first, with the child count unchanged since then,
            // because PanelActivationList is indexed by child position.
            if (m_trnfCanvas.GetChild(i) != null && !m_trnfCanvas.GetChild(i).gameObject.activeSelf && PanelActivationList[i] == true)
            {
                m_trnfCanvas.GetChild(i).gameObject.SetActive(PanelActivationList[i]);
            }
        }

        // Clearing the list ensures a later PanelOn without a new PanelOff re-enables nothing; it
        // would fail on the empty list if the canvas has children.
        PanelActivationList.Clear();
    }

    void SwitchUICamera1(bool bIsEnabled)
    {
        UICamera1.enabled = bIsEnabled;
    }

    bool GetIsMovvable()
    {
        return IsMovable;
    }
    bool GetIsChangingScene()
    {
        return IsSceneChanging;
    }

    public void NoticeAtStart()
    {
        // Only forwards to the achievement notice at start.
        NoticeAcquirableAchieve();
    }
}
