/*
 * Drives the main screen's notice marks, dungeon request and response relays, reconnection after a
 * disconnect, and several account and popup actions. Most notice methods read state from
 * Config.instance and turn matching ContentsNoticeMark objects on or off. The reward checks each
 * write one flag into m_RewardDic under a fixed key (0 and 1 for charge and 30-day events, 2
 * active points, 3 level, 4 and 5 login, 6 play time), and CheckRewardNotice turns those flags
 * into the single Rewards button mark. Reconnection runs through ReStatrt, the StartAutoReconnect
 * countdown and Reconnect, with ReConnTryCount and ReConnAutoTryCount limiting attempts before
 * GotoLogin. A flying gauge coroutine fills a slider and then requests take-off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using System;
using System.Collections;
using System.Collections.Generic;

using LitJson;
using ClientCommon;
using ClientCommon.PacketData;
using ClientCommon.CommandBody;

public partial class GameUI : MonoBehaviour
{

    /// <summary>
    /// Does nothing until the main quest passes the unlock quest of the menu titled by dictionary
    /// key TITLEOPEN_NAME_0035. A draw counts as free once its cooldown has run out or the matching
    /// coupon is held. Example: with 120 s left on the item draw and 300 s on the pet draw, it
    /// waits 120 s and leaves the pet mark off.
    /// </summary>
    public IEnumerator NoticeFreeGacha()
    {
        // Find returns null when no menu entry has this title, and reading RequiredMainQuestId
        // from it would then throw.
        if(Config.instance.SelectedPlayCharacter.MainQuestId <= Config.instance.MenuActivationList.Find(match => match.Title == Config.instance.Dic["TITLEOPEN_NAME_0035"]).RequiredMainQuestId)
        {
            yield break;
        }

        // The coupon slots are looked up by item id only, and any quantity in the slot counts as
        // holding the coupon.
        InventorySlot itemCoupon = Config.instance.SelectedPlayCharacter.InventoryList.Find(match => match.SlotItem is HeroItem && ((HeroItem)match.SlotItem).ItemId == 21001);
        InventorySlot petCoupon = Config.instance.SelectedPlayCharacter.InventoryList.Find(match => match.SlotItem is HeroItem && ((HeroItem)match.SlotItem).ItemId == 33001);

        // Remaining cooldown in the same units as the config interval; a zero or negative value
        // means the interval has already passed.
        float freeItemPickDuration = Config.instance.GameConfig.PickFreeInterval - Config.instance.SelectedPlayCharacter.CurrentFreeItemPickDuration;
        float freePetPickDuration = Config.instance.GameConfig.PickPetFreeInterval - Config.instance.SelectedPlayCharacter.CurrentFreePetPickDuration;
    
        bool isItemPickFree = freeItemPickDuration <= 0f || itemCoupon != null;
        bool isPetPickFree = freePetPickDuration <= 0f ||  petCoupon != null;

        //무료 획득 표시 끈다
        _isShowingNotice[Convert.ToInt32(ContentsNotice.Pet)] = false;
        // Both marks are cleared first, so they stay off for the whole wait when neither draw is
        // free yet.
        m_trnfPanelMenuBottom.Find("Grid/ButtonMenuPets/Menu/ContentsNoticeMark").gameObject.SetActive(false);
        m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuSelect/ContentsNoticeMark").gameObject.SetActive(false);

        // When neither draw is free, the coroutine waits for whichever cooldown ends first, then
        // shows the marks. The pet draw is free after the wait if its cooldown was the shorter one.
        if (!isItemPickFree && !isPetPickFree) // 아이템, 펫 둘다 무료가 아니면
        {
            // Waits for the smaller of the two remaining cooldowns.
            yield return new WaitForSeconds(freeItemPickDuration < freePetPickDuration ? freeItemPickDuration : freePetPickDuration);
            isPetPickFree = freePetPickDuration <= freeItemPickDuration;
        }

        _isShowingNotice[Convert.ToInt32(ContentsNotice.Pet)] = isPetPickFree;
        m_trnfPanelMenuBottom.Find("Grid/ButtonMenuPets/Menu/ContentsNoticeMark").gameObject.SetActive(isPetPickFree);
        // The right-top select mark is switched on whenever the coroutine gets this far, whichever
        // draw became free.
        m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuSelect/ContentsNoticeMark").gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs forever and must be stopped by its owner. Each pass scans the equipped gear for the
    /// first piece whose next enchant level has a recipe the character can pay for. It then updates
    /// the Refinery button and any open refinery popup, and waits 10 s before the next pass.
    /// </summary>
    public IEnumerator NoticeEnchantGear()
    {
        // The flag is cleared at start and again before each scan.
        m_bEnchantable = false;
        int nInventoryItemCount = 0;
        // Gold is read before the loop and again before each scan.
        long nTotalGold = Config.instance.SelectedPlayCharacter.OwnGold + Config.instance.SelectedPlayCharacter.Gold;
        // Holds the character's live list, so gear equipped or removed later is seen on the next
        // pass.
        List<EquippedHeroGear> equippedGearList = Config.instance.SelectedPlayCharacter.EquippedHeroGearList;
        EquippedHeroGear equippedGear;
		
        while(true)
        {
            m_bEnchantable = false;
            // Gold is summed from two fields, so both kinds of gold count toward a recipe's cost.
            nTotalGold = Config.instance.SelectedPlayCharacter.OwnGold + Config.instance.SelectedPlayCharacter.Gold;
            for (int i = 0; i < equippedGearList.Count; i++)
            {
                equippedGear = equippedGearList[i];
                // The recipe is chosen by the gear's next level; for example, gear at level 4
                // needs the recipe with EnchantLevel 5.
                GearEnchantRecipe recipe = Config.instance.GearEnchantRecipeList.Find(match => match.EnchantLevel == equippedGear.HeroGear.EnchantLevel + 1);

                // Gear at level 15 or above, or without a recipe for the next level, is skipped.
                // Every skipped piece costs one frame, so a scan of n pieces can take up to n
                // frames.
                if (equippedGear.HeroGear.EnchantLevel >= 15 || recipe == null)
                {
                    yield return null;
                    continue;
                }

                // 오리할콘 개수
                nInventoryItemCount = Config.instance.SelectedPlayCharacter.GetInventoryItemCount(recipe.OrichalcumId);
                // Each material check reads the current inventory count, and one unmet requirement
                // is enough to skip this piece.
                if (nInventoryItemCount < recipe.OrichalcumCount)
                {
                    yield return null;
                    continue;
                }

                // 강화재료 기본 재료 개수
                nInventoryItemCount = Config.instance.SelectedPlayCharacter.GetInventoryItemCount(recipe.Material1ItemId);
                if (nInventoryItemCount < recipe.Material1ItemCount)
                {
                    yield return null;
                    continue;
                }

                // 강화재료 보너스 재료 개수
                nInventoryItemCount = Config.instance.SelectedPlayCharacter.GetInventoryItemCount(recipe.Material2ItemId);
                if (nInventoryItemCount < recipe.Material2ItemCount)
                {
                    yield return null;
                    continue;
                }

                // 필요 골드
                if (nTotalGold < recipe.Gold)
                {
                    yield return null;
                    continue;
                }

                // One affordable piece is enough to light the notice, so the scan stops here.
                m_bEnchantable = true;
				
                break;
			}

            // Runs after every scan, so the mark also turns off once nothing is enchantable.
            TurnBottomGridButton(ContentsNotice.Refinery, m_bEnchantable);
            if (m_popRefineryCtrl != null)
            {
                m_popRefineryCtrl.Enchantable = m_bEnchantable;
            }

            yield return new WaitForSeconds(10.0f);
        }
    }

    /// <summary>
    /// Sums the active points of every completed daily entry and flags key 2 when that total
    /// reaches some unclaimed reward tier. Example: three completed entries worth 10 points each,
    /// with a VIP bonus of 2, give a total of 36.
    /// </summary>
    public void NoticeActiveReward()
    {
        int totalActivePoint = 0;

        int activecompletionVal;
        int additionalActiveValue;
        
        for (int i = 0; i < Config.instance.DailyActiveEntryList.Count; i++)
        {
            additionalActiveValue = 0;

            activecompletionVal = 0;
            if (Config.instance.DailyActiveEntryList[i].ObjectType == 1)
            {
                // For ObjectType 1 the target is ObjectValue divided by 60 using integer division;
                // 150 gives 2. Every other type uses ObjectCount directly.
                activecompletionVal = Config.instance.DailyActiveEntryList[i].ObjectValue / 60;
            }
            else
            {
                activecompletionVal = Config.instance.DailyActiveEntryList[i].ObjectCount;
            }

            if (activecompletionVal <= Config.instance.DailyActiveEntryList[i].CurrentObjectCount)
            {   
                // The VIP bonus is added once for each completed entry, not once for the whole
                // total.
                if(Config.instance.SelectedPlayCharacter.VIPLevel > 0)
                {
                    additionalActiveValue = Config.instance.SelectedPlayCharacter.GetMyVIPLevel().AdditionalActivePoint;
                }
                totalActivePoint += Config.instance.DailyActiveEntryList[i].ActivePoint + additionalActiveValue;
            }
        }
        
        bool bReward = false;
        for (int i = 0; i < Config.instance.DailyActiveRewardList.Count; i++)
        {
            // A tier is pending when its point threshold is reached and ReceivedRewardNo is still
            // 0.
            if (totalActivePoint >= Config.instance.DailyActiveRewardList[i].ActivePoint)
            {
                if (Config.instance.DailyActiveRewardList[i].ReceivedRewardNo == 0)
                {
                    bReward = true;
                    break;
                }
            }
        }

        // Adds the key on first use and overwrites it after that; the same pattern is used for
        // every key in m_RewardDic.
        if (!m_RewardDic.ContainsKey(2))
        {
            m_RewardDic.Add(2, bReward);
        }
        else
        {
            m_RewardDic[2] = bReward;
        }

        CheckRewardNotice();
    }

    /// <summary>
    /// Flags key 3 when TotalLevel has reached any level-reward entry whose ReceivedRewardNo is
    /// still 0.
    /// </summary>
    public void NoticeLevelReward()
    {
        bool bReward = false;
        for (int i = 0; i < Config.instance.HeroLevelRewardList.Count; i++)
        {
            if (Config.instance.SelectedPlayCharacter.TotalLevel >= Config.instance.HeroLevelRewardList[i].HeroLevel)
            {
                if (Config.instance.HeroLevelRewardList[i].ReceivedRewardNo == 0)
                {
                    bReward = true;
                    break;
                }
            }
        }

        if (!m_RewardDic.ContainsKey(3))
        {
            m_RewardDic.Add(3, bReward);
        }
        else
        {
            m_RewardDic[3] = bReward;
        }

        CheckRewardNotice();
    }

    /// <summary>
    /// Sets key 4 for the consecutive-login reward and key 5 for the accumulated-login rewards.
    /// </summary>
    public void NoticeLoginReward()
    {
        bool bReward = false;

        // The consecutive count is capped at 7, so a streak of 10 looks up the entries for day 7.
        int nConLogin = Config.instance.SelectedPlayCharacter.ConLoginCount > 7 ? 7 : Config.instance.SelectedPlayCharacter.ConLoginCount;
        // The reward counts as pending when no entry for that day has ReceivedRewardNo above 0,
        // including when there is no entry for that day at all.
        if (Config.instance.ContinuationLoginRewardItemList.FindAll(a => a.LoginCount == nConLogin
                                                                         && a.ReceivedRewardNo > 0).Count <= 0)
        {
            bReward = true;
        }

        if (!m_RewardDic.ContainsKey(4))
        {
            m_RewardDic.Add(4, bReward);
        }
        else
        {
            m_RewardDic[4] = bReward;
        }

        // bReward is not reset before this loop, so key 5 is also true whenever key 4 was set.
        for (int i = 0; i < Config.instance.AccumulateLoginRewardList.Count; i++)
        {
            if (Config.instance.AccumulateLoginRewardList[i].LoginCount <= Config.instance.SelectedPlayCharacter.AccLoginCount)
            {
                if (Config.instance.AccumulateLoginRewardList[i].ReceivedLoginCount == 0)
                {
                    bReward = true;
                    break;
                }
            }
        }

        if (!m_RewardDic.ContainsKey(5))
        {
            m_RewardDic.Add(5, bReward);
        }
        else
        {
            m_RewardDic[5] = bReward;
        }

        CheckRewardNotice();
    }

    /// <summary>
    /// Sets key 6 and the play-time warning button. A reward is pending when fewer than 4 rewards
    /// have been received overall, and the rewards received among those already unlocked number
    /// fewer than the 10-minute blocks played.
    /// </summary>
    public void NoticeDailyAccessReward()
    {
        bool bReward = false;
        if (Config.instance.DailyAccessRewardList.FindAll(a => a.ReceivedRewardNo > 0).Count < 4)
        {
            // Example: after 1250 s of play, 1250 / 600 gives 2, so with only one unlocked reward
            // received the notice lights.
            if (Config.instance.DailyAccessRewardList.FindAll(a => a.AccessTime * 60 <= GetPlayTime()).FindAll(a => a.ReceivedRewardNo > 0).Count < Mathf.FloorToInt(GetPlayTime()) / 600)
            {
                bReward = true;
				if(m_popRewardCtrl != null)
				{
					// When the reward popup is open, its tab 6 mark is switched on. The mark is
					// not cleared here when no reward is pending.
					m_popRewardCtrl.ActiveNoticeMark(6); // 보상 탭 지정
				}
            }
        }

        if (!m_RewardDic.ContainsKey(6))
        {
            m_RewardDic.Add(6, bReward);
        }
        else
        {
            m_RewardDic[6] = bReward;
        }

        m_trnfPanelWarning.Find("Warnings/ButtonWarning5").gameObject.SetActive(bReward);
        CheckRewardNotice();
    }

    /// <summary>
    /// The Rewards button mark is on while any key in m_RewardDic holds true, so each checker must
    /// call this after writing its own flag.
    /// </summary>
    public void CheckRewardNotice()
    {
        if (m_RewardDic.ContainsValue(true))
        {
            ActiveRewardNoticeMark(true);
        }
        else
        {
            ActiveRewardNoticeMark(false);
        }
    }

    /// <summary>
    /// Recomputes key 0 from four charge and consume lists and key 1 from the 30-day event,
    /// starting both from false.
    /// </summary>
    public void CheckEventNotice()
    {
        if (m_RewardDic.ContainsKey(0))
        {
            m_RewardDic[0] = false;
        }
        else
        {
            m_RewardDic.Add(0, false);
        }

        if (m_RewardDic.ContainsKey(1))
        {
            m_RewardDic[1] = false;
        }
        else
        {
            m_RewardDic.Add(1, false);
        }

        for (int i = 0; i < Config.instance.ContinuationChargeEntryList.Count; i++)
        {
            var entry = Config.instance.ContinuationChargeEntryList[i];

            if (Config.instance.SelectedPlayCharacter.ContinuationChargeDayCount >= entry.DayCount)
            {
                // An entry whose threshold has been reached but which is not yet rewarded turns
                // key 0 on; the OR keeps it on across all four lists.
                m_RewardDic[0] |= !entry.IsRewarded;
            }
        }

        for (int i = 0; i < Config.instance.DailyChargeEntryList.Count; i++)
        {
            var entry = Config.instance.DailyChargeEntryList[i];

            if (Config.instance.SelectedPlayCharacter.DailyAccumulateChargeDia >= entry.ChargeDia)
            {
                m_RewardDic[0] |= !entry.IsRewarded;
            }
        }

        for (int i = 0; i < Config.instance.AccumulateChargeEntryList.Count; i++)
        {
            var entry = Config.instance.AccumulateChargeEntryList[i];

            if (Config.instance.SelectedPlayCharacter.TotalPurchasedDia >= entry.ChargeDia)
            {
                m_RewardDic[0] |= !entry.IsRewarded;
            }
        }

        for (int i = 0; i < Config.instance.AccumulateConsumeEntryList.Count; i++)
        {
            var entry = Config.instance.AccumulateConsumeEntryList[i];

            if (Config.instance.SelectedPlayCharacter.TotalConsumedDia >= entry.ConsumeDia)
            {
                m_RewardDic[0] |= !entry.IsRewarded;
            }
        }

        double today = 0;

        // StartDate is nullable, and the event is only checked when it has a value.
        if (Config.instance.Day30RewardEvent.StartDate != null)
        {
            DateTime currentServerTime = Config.instance.GameConfig.GetCurrentServerTime().Date;

            if (currentServerTime.CompareTo(Config.instance.Day30RewardEvent.EndDate) <= 0)
            {
                // Day number from the start date, counting the start as day 1, and wrapped into
                // 1..30. Example: 31 days after the start gives 32 % 30 = 2, and 29 days after
                // gives 30 % 30 = 0, which becomes 30.
                today = (currentServerTime - Config.instance.Day30RewardEvent.StartDate.Value.Date).TotalDays + 1;
                today %= 30;

                if (today == 0)
                {
                    today = 30;
                }

                var match = Config.instance.Day30RewardEvent.Day30RewardList.Find(match2 => match2.Day == today);

                if (match != null)
                {
                    if (!match.IsRewarded)
                    {
                        m_RewardDic[1] = true;
                    }
                }
            }
        }

        CheckRewardNotice();
    }


    /// <summary>
    /// Checks once right away, then again at each 600 s play-time boundary. Example: at 1250 s it
    /// waits 600 - 50 = 550 s, up to 1800 s. The loop ends once play time reaches 2400 s.
    /// </summary>
    public IEnumerator NoticePlayTimeReward()
    {
        NoticeDailyAccessReward();
        while (GetPlayTime() < 2400)
        {
            NoticeDailyAccessReward();
            yield return new WaitForSeconds(600 - Mathf.FloorToInt(GetPlayTime()) % 600);
        }
    }

    public void ActiveRewardNoticeMark(bool isActivate)
    {
        m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuRewards/ContentsNoticeMark").gameObject.SetActive(isActivate);
    }

    /// <summary>
    /// Returns seconds: the stored LoginTime plus the time elapsed since StartCharacterLoginTime.
    /// Duration() keeps the elapsed part non-negative even if the server clock is earlier. Example:
    /// 300 stored plus 100 s elapsed gives 400.
    /// </summary>
    public float GetPlayTime()
    {
        return (float)TimeSpan.FromSeconds(Config.instance.SelectedPlayCharacter.LoginTime).TotalSeconds + (float)((Config.instance.GameConfig.GetCurrentServerTime() - Config.instance.SelectedPlayCharacter.StartCharacterLoginTime).Duration()).TotalSeconds;
    }

    /// <summary>
    /// Looks only at this character's achievements. With no current achievement, any entry whose
    /// Point the character has reached lights the mark; otherwise the entry must also have a higher
    /// AchieveId than the current one.
    /// </summary>
    public void NoticeAcquirableAchieve()
    {
        List<Achieve> archiveList = Config.instance.AchieveList.FindAll(achieve => achieve.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId);
        Achieve currAchieve = archiveList.Find(achieve => achieve.AchieveId == Config.instance.SelectedPlayCharacter.AchieveId);
        bool bAcquirable = false;

        if (currAchieve == null)
        {
            for (int i = 0; i < archiveList.Count; i++)
            {
                if (archiveList[i].Point <= Config.instance.SelectedPlayCharacter.AchievePoint)
                {
                    bAcquirable = true;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < archiveList.Count; i++)
            {
                if (archiveList[i].Point <= Config.instance.SelectedPlayCharacter.AchievePoint && archiveList[i].AchieveId > currAchieve.AchieveId)
                {
                    bAcquirable = true;
                    break;
                }
            }
        }

        m_trnfPanelMenuBottom.Find("Grid/ButtonMenuAchieve/Menu/ContentsNoticeMark").gameObject.SetActive(bAcquirable);
        _isShowingNotice[Convert.ToInt32(ContentsNotice.Achieve)] = bAcquirable;
    }

    public void NoticePartyTransition(bool bTransition)
    {
        m_trnfPanelCharacterInfo.Find("ButtonParty/ContentsNoticeMark").gameObject.SetActive(bTransition);
    }
    
    /// <summary>
    /// The same sold state is shown on both exchange buttons, one in each menu panel.
    /// </summary>
    public void NoticeProductSold(bool bTransition)
    {
        m_trnfPanelMenuRightBottom1.Find("Grid/ButtonMenuExchange/ContentsNoticeMark").gameObject.SetActive(bTransition);
		m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuExchange/ContentsNoticeMark").gameObject.SetActive(bTransition);
    }

    public void SetChangedInventorySlots(PDInventorySlot[] changedInventorySlots)
    {
        _controller.UpdateInventorySlots(changedInventorySlots, null, true);
    }

    /// <summary>
    /// Unloads unused assets only when asked; with the default argument this does nothing.
    /// </summary>
    private void UnloadUnusedAssets(bool bForceUnloadInAndroid = false)
    {
        if (bForceUnloadInAndroid)
        {
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Hides every canvas child and shows the popup panel over a black background, about 42% opaque
    /// (alpha 0x6B) when translucent and fully opaque otherwise.
    /// </summary>
    private void OpenPanelPopup(bool isTranslucence = false)
    {
        if (isTranslucence)
        {
            m_trnfPanelPopup.GetComponent<Image>().color = new Color32(0x00, 0x00, 0x00, 0x6B);
        }
        else
        {
            m_trnfPanelPopup.GetComponent<Image>().color = new Color32(0x00, 0x00, 0x00, 0xFF);
        }

        for (int i = 0; i < m_trnfCanvas.childCount; i++)
        {
            m_trnfCanvas.GetChild(i).gameObject.SetActive(false);
        }

        // Activated after the loop, so the popup stays visible even if it is one of the canvas
        // children just hidden.
        m_trnfPanelPopup.gameObject.SetActive(true);
    }

    private void ClosePanelPopup()
    {
    }

    private void SendFallenCityCreate(bool autoStart, int requiredBattlePower)
    {
        _controller.SendFallenCityCreate(autoStart, requiredBattlePower);
    }

    private void SendFallenCityEnter(long instanceId)
    {
        _controller.SendFallenCityEnter(instanceId);
    }

    private void SendFallenCityExit()
    {
        _controller.SendFallenCityExit();
    }

    private void SendFallenCityList()
    {
        _controller.SendFallenCityList();
    }

    private void SendSecretChamberCreate(bool autoStart, int requiredBattlePower)
    {
        _controller.SendSecretChamberCreate(autoStart, requiredBattlePower);
    }

    private void SendSecretChamberEnter(long instanceId)
    {
        _controller.SendSecretChamberEnter(instanceId);
    }

    private void SendSecretChamberExit()
    {
        _controller.SendSecretChamberExit();
    }

    private void SendSecretChamberList()
    {
        _controller.SendSecretChamberList();
    }

    private void SendSkyDungeonList(int nDungeonID)
    {
        _controller.SendSkyDungeonList(nDungeonID);
    }

    private void SendSkyDungeonEnter(long instanceId, int nDungeonId)
    {
        _controller.SendSkyDungeonEnter(instanceId, nDungeonId);
    }

    private void SendSkyDungeonCreate(bool autoStart, int requiredBattlePower, int nDungeonId)
    {
        _controller.SendSkyDungeonCreate(autoStart, requiredBattlePower, nDungeonId);
    }

    private void SendSkyDungeonExit()
    {
        _controller.SendSkyDungeonExit();
    }

    public void UpdateFallenCityCreate(FallenCityCreateResponseBody body, int returnCode)
    {
        m_popDungeonCtrl.UpdateFallenCityCreate(body, returnCode);
    }

    public void UpdateFallenCityEnter(FallenCityEnterResponseBody body, int returnCode)
    {
        m_popDungeonCtrl.UpdateFallenCityEnter(body, returnCode);
    }

    /// <summary>
    /// Returns to the town for continent 0 and to the region scene otherwise; "0#" pads to two
    /// digits, so 3 gives "Region_03" and 12 gives "Region_12". The Secret Chamber and Sky Dungeon
    /// exits below build the scene name the same way.
    /// </summary>
    public void UpdateFallenCityExit(FallenCityExitResponseBody body, int returnCode)
    {
        string sSceneName;

        //타운
        if (body.continentId == 0)
        {
            sSceneName = "Town";
        }
        else // 리전
        {
            sSceneName = "Region_" + body.continentId.ToString("0#");
        }

        // Started by name, so the string must match the LoadScene coroutine method.
        StartCoroutine("LoadScene", sSceneName);
    }

    public void UpdateFallenCityList(FallenCityListResponseBody body, int returnCode)
    {
        m_popDungeonCtrl.UpdateFallenCityList(body, returnCode);
    }

    public void UpdateSecretChamberCreate(SecretChamberCreateResponseBody body, int returnCode)
    {
        m_popDungeonCtrl.UpdateSecretChamberCreate(body, returnCode);
    }

    public void UpdateSecretChamberEnter(SecretChamberEnterResponseBody body, int returnCode)
    {
        m_popDungeonCtrl.UpdateSecretChamberEnter(body, returnCode);
    }

    public void UpdateSecretChamberExit(SecretChamberExitResponseBody body, int returnCode)
    {
        string sSceneName;

        //타운
        if (body.continentId == 0)
        {
            sSceneName = "Town";
        }
        else // 리전
        {
            sSceneName = "Region_" + body.continentId.ToString("0#");
        }

        StartCoroutine("LoadScene", sSceneName);
    }

    public void UpdateSecretChamberList(SecretChamberListResponseBody body, int returnCode)
    {
        m_popDungeonCtrl.UpdateSecretChamberList(body, returnCode);

    }

    public void UpdateSkyDungeonList(SkyDungeon dungeon)
    {
        m_popDungeonCtrl.UpdateSkyDungeonList(dungeon);
    }

    public void UpdateSkyDungeonEnter(SkyDungeonEnterResponseBody body)
    {
        m_popDungeonCtrl.UpdateSkyDungeonEnter(body);
    }

    public void UpdateSkyDungeonCreate(SkyDungeonCreateResponseBody body)
    {
        m_popDungeonCtrl.UpdateSkyDungeonCreate(body);
    }

    public void UpdateSkyDungeonExit(SkyDungeonExitResponseBody body)
    {
        string sSceneName;

        //타운
        if (body.continentId == 0)
        {
            sSceneName = "Town";
        }
        else // 리전
        {
            sSceneName = "Region_" + body.continentId.ToString("0#");
        }

        StartCoroutine("LoadScene", sSceneName);
    }
	
	public void UpdateSkyDungeonStart()
	{
		SetFP();
		// The scene comes from the Sky Dungeon entry matching the character's SkyDungeonId, and a
		// missing entry makes Find return null.
		StartCoroutine(LoadScene(Config.instance.SkyDungeonList.Find(a=>a.DungeonId == Config.instance.SelectedPlayCharacter.SkyDungeonId).SceneName));
	}
    void OnDisplayMessage(string sMsg)
    {
        DisplayToastMessage(sMsg, 0, ToastPosition.Center);
    }

    /// <summary>
    /// Counts manual reconnects; Reconnect sends the player to login once this reaches 5.
    /// </summary>
    public int ReConnTryCount { get; set; }
    /// <summary>
    /// Counts automatic reconnects; StartAutoReconnect allows only one before it sends the player
    /// to login.
    /// </summary>
    public int ReConnAutoTryCount { get; set; }

    /// <summary>
    /// Stops any countdown or login poll that is running, resets both counters and starts a fresh
    /// manual attempt.
    /// </summary>
    public void ReconnectForPurchase()
    {
        if (m_AutoReconnectCoroutine != null)
            StopCoroutine(m_AutoReconnectCoroutine);
    
        if (m_coroutine1 != null)
            StopCoroutine(m_coroutine1);

        ReConnTryCount = 0;
        ReConnAutoTryCount = 0;
        m_bAutoReconn = true;
        Reconnect();
    }

    /// <summary>
    /// Used as the alert button's callback as well as called directly. Clearing m_bAutoReconn makes
    /// a running StartAutoReconnect countdown stop after its current second instead of reconnecting
    /// a second time.
    /// </summary>
    public void Reconnect()
    {
        Debug.Log("=========================> Reconnect <=============================");

        if (ReConnTryCount >= 5)
        {
            ModalPanel.Instance().ClosePanel();
            GotoLogin();
            return;
        }

        PhotonEngine.Instance.Initialize();

        m_bAutoReconn = false;
        ReConnTryCount++;

        // The enumerator is kept so ReStatrt and ReconnectForPurchase can stop this poll.
        m_coroutine1 = StartServerLogin();
        StartCoroutine(m_coroutine1);

        ModalPanel.Instance().ClosePanel();
    }

    /// <summary>
    /// Polls every 0.1 s until the engine reports the Connected state, then sends a health check
    /// and ends. It keeps polling with no time limit if the state never changes.
    /// </summary>
    IEnumerator StartServerLogin()
    {
        while (true)
        {
            if (PhotonEngine.Instance.State.ToString() == "Connected")
            {
                Debug.Log("=========================> SendLogin <=============================");
                _controller.HealthCheckServer();
                yield break;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Reacts only to the "Disconnect" state, and ignores it when the disconnect came from leaving
    /// for character select or logging out.
    /// </summary>
    public void ReStatrt(string sState)
    {
        if (sState == "Disconnect")
        {
            if (Config.instance.isTransform_CharacterSelect) // 캐릭터 선택으로 나간것이면
            {
                return;
            }

            if (Config.instance.isTransform_Logout) // 로그아웃 로 나간것이면
            {
                return;
            }

            // Resets the dungeon location before reconnecting.
            Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.None;
            
            m_bAutoReconn = true;
            // The alert's button calls Reconnect, which competes with the automatic countdown
            // started just below.
            Alert(string.Format(Config.instance.Dic["A02_TXT_134"], AUTO_RECON_SEC), Config.instance.Dic["A02_BTN_065"], Reconnect);
            if (m_AutoReconnectCoroutine != null)
                StopCoroutine(m_AutoReconnectCoroutine);

            m_AutoReconnectCoroutine = StartAutoReconnect();
            StartCoroutine(m_AutoReconnectCoroutine);

            // A login poll left over from an earlier attempt is stopped so it cannot send a health
            // check on the new connection.
            if (m_coroutine1 != null)
                StopCoroutine(m_coroutine1);
        }
    }

    /// <summary>
    /// Counts down AUTO_RECON_SEC seconds in the alert, then reconnects on its own unless Reconnect
    /// cleared m_bAutoReconn. The alert's button is hidden for the first three seconds; with
    /// AUTO_RECON_SEC at 10, it appears when the message shows 7.
    /// </summary>
    IEnumerator StartAutoReconnect()
    {
        ModalPanel.Instance().SetButton1(false);

        if (ReConnAutoTryCount >= 1)
        {
            ModalPanel.Instance().ClosePanel();
            GotoLogin();
            yield break;
        }
        
        for (int i = 0; i < AUTO_RECON_SEC; i++)
        {
            if (i == 3)
            {
                ModalPanel.Instance().SetButton1(true);
            }
            string sMsg = string.Format(Config.instance.Dic["A02_TXT_134"], AUTO_RECON_SEC - i);

            ModalPanel.Instance().SetQuestion(sMsg);

            yield return new WaitForSeconds(1);

            if (!m_bAutoReconn)
            {
                break;
            }
        }

        if (m_bAutoReconn)
        {
            Debug.Log("=========================> StartAutoReconnect <=============================");
            ModalPanel.Instance().ClosePanel();
            // An automatic attempt counts only against ReConnAutoTryCount, not ReConnTryCount.
            ReConnAutoTryCount++;

            PhotonEngine.Instance.Initialize();
            StartCoroutine(StartServerLogin());
        }
        else
        {
            // Sets the flag again so the next disconnect starts with automatic reconnect enabled.
            m_bAutoReconn = true;
            Debug.Log("XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX");
        }
    }

    /// <summary>
    /// Saves the selected character back into the character list before disconnecting.
    /// isTransform_Logout is set first so the disconnect that follows is ignored by ReStatrt.
    /// </summary>
    public void GotoLogin()
    {
        UpdateCharacter();
        Config.instance.isTransform_Logout = true;
        PhotonEngine.Instance.Disconnect();
        StartLoadScene();
    }

    public void DestroyTarget(GameObject obj)
    {
        Destroy(obj);
    }

    /// <summary>
    /// Case-insensitive substring match, so a ban word found anywhere inside sWord, even within a
    /// longer word, counts.
    /// </summary>
    public bool ContainsBanWord(List<BanWord> list, string sWord)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (sWord.ToLower().IndexOf(list[i].Word.ToLower()) > -1)
            {
                return true;
            }
        }

        return false;
    }
    
    /// <summary>
    /// Copies tradition, level and equipped gear from the selected character into its entry in
    /// CharacterList. The gear is rebuilt as new objects, so later changes to the live gear do not
    /// alter the list entry. Find returns null when no entry has this account id.
    /// </summary>
    public void UpdateCharacter()
    {
        Character character = Config.instance.CharacterList.Find(a => a.CharacterAccountId == Config.instance.SelectedPlayCharacter.CharacterAccountId);

        character.Tradition = Config.instance.SelectedPlayCharacter.Tradition;
        character.Level = Config.instance.SelectedPlayCharacter.Level;

        character.EquippedHeroGearList.Clear();
        for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++)
        {
            EquippedHeroGear Equipment = Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i];

            character.EquippedHeroGearList.Add(new EquippedHeroGear
            {
                SlotId = Equipment.SlotId,
                HeroGear = new HeroGear
                {
                    AccountHeroGearId = Equipment.HeroGear.AccountHeroGearId,
                    GearId = Equipment.HeroGear.GearId,
                    EnchantLevel = Equipment.HeroGear.EnchantLevel,
                    ElementalId = Equipment.HeroGear.ElementalId,
                    ElementalLevel = Equipment.HeroGear.ElementalLevel
                }
            });
        }
    }

    public void LinkAccount()
    {
        _controller.Linking();
    }

    public void ExitGame()
    {
        _controller.ExitPopup();

        Config.instance.SendTrackEvent("exit popup", null);
    }

    private void Homepage()
    {
        Config.instance.SendTrackEvent("open_homepage", null);

        // Mode 100 opens the homepage through the controller; other modes open the "homepage"
        // system setting in a web view, but only when it is set and not empty.
        if (Config.instance.CurrentMode == 100)
        {
            _controller.OpenHomepage();
        }
        else
        {
            if (Config.instance.SystemSettingList["homepage"] != null && Config.instance.SystemSettingList["homepage"].Length > 0)
            {
                OpenWebView(Config.instance.SystemSettingList["homepage"]);
            }
        }
    }

    /// <summary>
    /// A blank or whitespace-only code shows a toast and leaves the popup open. Otherwise the
    /// untrimmed text is sent and the field is cleared before the popup closes.
    /// </summary>
    private void SendCoupon()
    {
        Debug.Log("OpenCoupon");

        Transform PopupBackground = m_trnfCanvas2.Find("PanelCoupon/PopupBackground");
        InputField inptPopupBackground = PopupBackground.Find("ImageBg/ImageInput").GetComponent<InputField>();

        if (inptPopupBackground.text.Trim() == string.Empty)
        {
            DisplayToastMessage(Config.instance.Dic["A33_TXT_004"], 0, ToastPosition.Center);
            return;
        }

        _controller.Coupon(inptPopupBackground.text);
        inptPopupBackground.text = string.Empty;

        CloseCouponPopup();
    }

    public void OpenCouponPopup()
    {
        m_trnfCanvas2.Find("PanelCoupon").gameObject.SetActive(true);
    }

    private void CloseCouponPopup()
    {
        Transform panelCoupon = m_trnfCanvas2.transform.Find("PanelCoupon");
        InputField inptInputField = panelCoupon.Find("PopupBackground/ImageBg/ImageInput").GetComponent<InputField>();
        inptInputField.text = string.Empty;

        panelCoupon.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// A guild member of grade 1 gets a toast and cannot withdraw. Otherwise the config popup
    /// closes, and the withdrawal check is sent only in mode 100 or 200.
    /// </summary>
    public void WithDrawalAccount()
    {
        if (Config.instance.SelectedPlayCharacter.Guild != null && Config.instance.SelectedPlayCharacter.Guild.GuildMemberGrade == 1)
        {
            DisplayToastMessage(Config.instance.Dic["A18_TXT_055"], 0, ToastPosition.Center);
            return;
        }

        CloseConfigPopup();

        if (Config.instance.CurrentMode == 100 || Config.instance.CurrentMode == 200)
        {
            _controller.SendUserWithdrawalCheck();
        }
    }

    #region SSS Plugin
    public void ShowAchievement()
    {
        Debug.Log("ShowAchievementSample");

        var cmd = new ShowAchievementNACommand();
        cmd.Finished += OnShowAchievementNACommand_Finished;
        cmd.Run();
    }

    /// <summary>
    /// Stops at the first failed check; a successful response is not used further.
    /// </summary>
    void OnShowAchievementNACommand_Finished(object sender, EventArgs e)
    {
        Debug.Log("ShowAchievementNA");

        var cmd = (ShowAchievementNACommand)sender;
        if (cmd.isOK == false) return;

        var res = (ShowAchievementNAResponse)cmd.response;
        if (res.isOK == false) return;
    }
    #endregion //SSS Plugin


    public void SendContinentBossInfo(int continentId)
    {
        _controller.SendContinentBossInfo(continentId);
    }


    /// <summary>
    /// Stores the spawn state on the matching continent, updates the training popup if it is open,
    /// and refreshes the training notice. Find returns null for an unknown continent id.
    /// </summary>
    public void UpdateContinentBossInfo(ContinentBossInfoResponseBody body)
    {
        Config.instance.ContinentList.Find(match => match.ContinentId == body.continentId).IsSpawned = body.spawned;

        if (m_popTrainingCtrl != null)
        {
            m_popTrainingCtrl.UpdateContinetnBossInfo(body);
        }
        UpdateTrainingNotice();
    }


    public void ChangeFieldBossStatus(bool isSpawned, int continentId)
    {
        Config.instance.ContinentList.Find(match => match.ContinentId == continentId).IsSpawned = isSpawned;

        if (m_popTrainingCtrl != null)
        {
            m_popTrainingCtrl.ChangeFieldBossStatus(isSpawned, continentId);
        }
        UpdateTrainingNotice();
    }


    public void ResponseRewardPick(PDInventorySlot[] changedInventorySlots, int dia, int pickedPickEntryId, PDAccountHeroGearEx heroGearEx)
    {
        m_DungeonUI.UpdateRewardPick(changedInventorySlots, dia, pickedPickEntryId, heroGearEx);
    }

    public void ResponseRewardPickAll(PDInventorySlot[] changedInventorySlots, int dia, PDAccountHeroGearEx[] heroGearExs)
    {
        m_DungeonUI.UpdateRewardPickAll(changedInventorySlots, dia, heroGearExs);
    }


    /// <summary>
    /// Stops the fill already running so only one is active, and a new call restarts the gauge from
    /// the start.
    /// </summary>
    public void StartFlyingProgress(float duration)
    {
        if (_progressFlyingCoroutine != null)
        {
            StopCoroutine(_progressFlyingCoroutine);
        }

        _progressFlyingCoroutine = StartCoroutine(flyingProgress(duration));
    }

    /// <summary>
    /// Fills the gauge once per frame with t / duration, which stays below 1, then requests
    /// take-off. If duration is 0.001 or less, the loop body never runs and take-off is sent at
    /// once.
    /// </summary>
    IEnumerator flyingProgress(float duration)
    {
        for (float t = 0.001f; t < duration; t += Time.deltaTime)
        {
            DisplayFlyingProgress(t / duration);

            yield return null;
        }

        InGameController.Inst.SendStartTakeOff();

        // Called as the coroutine's last step, so the StopCoroutine inside ends this same
        // coroutine.
        ClearFlyingProgress();
    }

    public void DisplayFlyingProgress(float progress)
    {
        // Without the gauge object the slider is left unchanged.
        if (m_trnfFlyingGauge == null)
        {
            return;
        }

        m_trnfFlyingGauge.gameObject.SetActive(true);
        m_sliderGauge.value = progress;
    }

    public void ClearFlyingProgress()
    {
        if (m_trnfFlyingGauge != null)
        {
            m_trnfFlyingGauge.gameObject.SetActive(false);
        }

        // Stops the coroutine stored by StartFlyingProgress, so calling this early cancels the
        // take-off request.
        StopCoroutine(_progressFlyingCoroutine);
    }
}
