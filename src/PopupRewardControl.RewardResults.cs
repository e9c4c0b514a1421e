/*
 * Fills and refreshes the reward popup's rows and item slots from Config.instance data, and
 * forwards reward claims to send calls. OnSetActivitiesAttr formats one daily-active row, using
 * CheckActivitiesAttrValue for the current progress. It adds a completed row's points, plus any
 * VIP bonus, to m_nTotalActivePoint, so that total grows with every call for a completed row.
 * OnGetRewardItems maps a numeric reward type to a send call, and the public Update methods either
 * call an InitDisplay method or fill roulette slots from reward numbers before starting the spin.
 * SetHeroGear, SetAttrValue and SetHeroItem build preview objects, and the slot buttons hand these
 * to DisplayHeroItem, while InsertSoundEvent wires click sounds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class PopupRewardControl : MonoBehaviour {
    #region Methods
    #region Daily_Active
    /// <summary>
    /// Fills the TextPurpose, TextPoint and TextProgress children of trnf for entry attrNum of
    /// DailyActiveEntryList. The target is ObjectCount, except for ObjectType 1, where it is
    /// ObjectValue divided by 60 with integer division: 1800 becomes 30 and 90 becomes 1. A row
    /// counts as done once the target is at or below the current value. Done rows are tinted green
    /// and add to m_nTotalActivePoint, and each call for a done row adds again.
    /// </summary>
    private void OnSetActivitiesAttr(Transform trnf, int attrNum) {
        // Progress comes from CheckActivitiesAttrValue, which for ObjectType 1 also works in whole
        // minutes, so both sides of the comparison below use the same units.
        int currentValue = CheckActivitiesAttrValue(Config.instance.DailyActiveEntryList[attrNum]);
        int checkValue = Config.instance.DailyActiveEntryList[attrNum].ObjectValue;
        int attrValue = Config.instance.DailyActiveEntryList[attrNum].ObjectCount;
        if (Config.instance.DailyActiveEntryList[attrNum].ObjectType == 1) {
            attrValue = (Config.instance.DailyActiveEntryList[attrNum].ObjectValue / 60);
        }
        // Done case: a target of 30 with a current value of 31 takes this branch. The
        // string.Format fills the placeholder in the entry's Name with the target.
        if (attrValue <= currentValue) {
            trnf.Find("TextPurpose").GetComponent<Text>().text = "<color=#74E521FF>" + string.Format(Config.instance.DailyActiveEntryList[attrNum].Name, attrValue) + "</color>";
            // With a VIP level above zero, the VIP bonus is shown in brackets after the base
            // points, and the same bonus is added to the total below.
            if (Config.instance.SelectedPlayCharacter.VIPLevel > 0) {
                trnf.Find("TextPoint").GetComponent<Text>().text = "<color=#74E521FF>" + Config.instance.DailyActiveEntryList[attrNum].ActivePoint.ToString("#,##0") + "(+" + Config.instance.SelectedPlayCharacter.GetMyVIPLevel().AdditionalActivePoint + ")" + "</color>";
            } else {
                trnf.Find("TextPoint").GetComponent<Text>().text = "<color=#74E521FF>" + Config.instance.DailyActiveEntryList[attrNum].ActivePoint.ToString("#,##0") + "</color>";
            }
            // A done row shows the target on both sides, so progress beyond the target, such as 31
            // of 30, is displayed as 30/30.
            trnf.Find("TextProgress").GetComponent<Text>().text = "<color=#74E521FF>" + attrValue + "/" + attrValue + "</color>";
            int additionalPoint = 0;

            if (Config.instance.SelectedPlayCharacter.VIPLevel > 0) {
                additionalPoint = Config.instance.SelectedPlayCharacter.GetMyVIPLevel().AdditionalActivePoint;
            }
            
			// The VIP bonus counts only for done rows: 10 base points with a bonus of 2 add 12 to
			// the running total.
			m_nTotalActivePoint += Config.instance.DailyActiveEntryList[attrNum].ActivePoint + additionalPoint;
        } else {
            // Unfinished rows keep the default text colour, and only the VIP bonus part is tinted
            // yellow.
            trnf.Find("TextPurpose").GetComponent<Text>().text = string.Format(Config.instance.DailyActiveEntryList[attrNum].Name, attrValue);
            if (Config.instance.SelectedPlayCharacter.VIPLevel > 0) {
                trnf.Find("TextPoint").GetComponent<Text>().text = Config.instance.DailyActiveEntryList[attrNum].ActivePoint.ToString("#,##0") + "<color=#FFD52CFF>(+" + Config.instance.SelectedPlayCharacter.GetMyVIPLevel().AdditionalActivePoint + ")</color>";
            } else {
                trnf.Find("TextPoint").GetComponent<Text>().text = Config.instance.DailyActiveEntryList[attrNum].ActivePoint.ToString("#,##0");
            }
            // Progress shows the raw current value against the target, for example 12/30.
            trnf.Find("TextProgress").GetComponent<Text>().text = currentValue + "/" + attrValue;
        }
    }

    /// <summary>
    /// Returns current progress in the same units as the target. When the stored count already
    /// equals ObjectCount, the entry is treated as complete and the target itself is returned, so
    /// the ObjectType 1 clock is not read.
    /// </summary>
    private int CheckActivitiesAttrValue(DailyActiveEntry dailyActiveEntry) {
        int currentValue = 0;
        if (dailyActiveEntry.CurrentObjectCount == dailyActiveEntry.ObjectCount) {
            if (dailyActiveEntry.ObjectType == 1) {
                return (dailyActiveEntry.ObjectValue / 60);
            }

            return dailyActiveEntry.ObjectCount;
        } else {
            switch (dailyActiveEntry.ObjectType) {
            case 1:
                // ObjectType 1 is elapsed login time in whole minutes, taken from the absolute
                // difference between server time and the character's login start. For example,
                // 1,850 seconds gives 30. Duration keeps the value non-negative even if server
                // time is earlier than the start.
                currentValue = (int)(((Config.instance.GameConfig.GetCurrentServerTime() - m_character.StartCharacterLoginTime).Duration()).TotalSeconds) / 60;
                break;
            case 2:
            case 3:
            case 4:
            case 7:
            case 8:
            case 10:
            case 13:
            case 14:
            case 15:
                // These types report progress straight from the stored CurrentObjectCount.
                currentValue = dailyActiveEntry.CurrentObjectCount;
                break;
            case 12:
                // Type 12 adds the character's dailyMonsterKillCount to the stored count.
                currentValue = dailyActiveEntry.CurrentObjectCount + m_character.dailyMonsterKillCount;
                break;
            }

            // A type not listed above reports 0, so its row is done only when its target is 0 or
            // its stored count equals ObjectCount.
            return currentValue;
        }
    }
    #endregion Daily_Active

    #region Display_Event

    /// <summary>
    /// Opens the luxury market popup with argument 0, then closes this reward popup.
    /// </summary>
    private void DisplayChargeDia() {
        _gameUI.OpenLuxuryMarketPopup(0);
        _gameUI.CloseRewardPopup();

    }

    /// <summary>
    /// Dispatches a claim by nType, with nRewardNum defaulting to -1. Types 0 to 3 send nRewardNum
    /// + 1 and call InitDisplay0 right after, so row index 2 goes out as 3. Types 4 to 10 pass
    /// nRewardNum unchanged to _gameUI, type 7 ignores it, and any other type does nothing.
    /// </summary>
    private void OnGetRewardItems(int nType, int nRewardNum = -1) {
        switch (nType) {
            case 0:         // Continuation charging reward
                Debug.Log("연속 충전 보상 지급");

                SendContinuationChargeRewardReceive(nRewardNum + 1);
                InitDisplay0();
                break;
            case 1:         // Daily Charge Reward
                Debug.Log("매일 충전 보상 지급");

                SendDailyChargeRewardReceive(nRewardNum + 1);
                InitDisplay0();
                break;
            case 2:         // Accumulate Charge Reward
                Debug.Log("누적 충전 보상 지급");

                SendAccumulateChargeRewardReceive(nRewardNum + 1);
                InitDisplay0();
                break;
            case 3:         // Consum Gold Reward
                Debug.Log("누적 소비량 보상 지급");

                SendAccumulateConsumeRewardReceive(nRewardNum + 1);
                InitDisplay0();
                break;
            case 4:
                Debug.Log("30플러스 카드 보상 지급");

                _gameUI.SendDay30RewardReceive(nRewardNum);
                break;
            case 5:         // Daily Active Reward
                Debug.Log("일일 활약도 보상 지급");

                _gameUI.SendDailyActiveGetReward(nRewardNum);

                break;
            case 6:
                Debug.Log("레벨 보상 지급");

                _gameUI.SendHeroLevelGetReward(nRewardNum);
                break;
            case 7:
                Debug.Log("연속 로그인 보상 지급");

                _gameUI.SendContinuationLoginGetReward();
                break;
            case 8:
                Debug.Log("누적 로그인 보상 지급");

                _gameUI.SendAccumulateLoginGetReward(nRewardNum);
                break;
            case 9:
                Debug.Log("매일 접속 로그인 보상 지급");

                _gameUI.SendDailyAccessGetReward(nRewardNum);
                break;
            case 10:
                _gameUI.SendDay30DiaRewardReceive(nRewardNum);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Refresh hook for the daily-active display; it only calls InitDisplay2.
    /// </summary>
    public void UpdateDailyActiveGetReward() {
        InitDisplay2();
    }

    /// <summary>
    /// Refresh hook for accumulate login; it only calls InitDisplay5.
    /// </summary>
    public void UpdateAccumulateLoginGetReward() {
        InitDisplay5();
    }

    /// <summary>
    /// Refresh hook for hero level rewards; it only calls InitDisplay3.
    /// </summary>
    public void UpdateHeroLevelGetReward() {
        InitDisplay3();
    }

    /// <summary>
    /// Fills the Display4 roulette slots from rewardNos, where index i holds the reward number for
    /// login day i + 1, and then starts the spin. A slot is skipped when no list entry matches both
    /// its day and its reward number, so that slot keeps whatever it showed before.
    /// </summary>
    public void UpdateContinuationLoginGetReward(int[] rewardNos) {
        // The start index is the LoginCount of the first already-received entry minus one,
        // otherwise 0. A received entry at LoginCount 3 starts filling at slot 2 and leaves slots
        // 0 and 1 untouched.
        m_nContinuationRulletStartCount = 0;
        if (Config.instance.ContinuationLoginRewardItemList.Find(a => a.ReceivedRewardNo > 0) != null) {
           m_nContinuationRulletStartCount  = Config.instance.ContinuationLoginRewardItemList.Find(a => a.ReceivedRewardNo > 0).LoginCount - 1;
        }

        // The loop ends at rewardNos.Length, so a shorter array fills fewer slots.
        for (int i = m_nContinuationRulletStartCount; i < rewardNos.Length; i++) {
            ContinuationLoginRewardItem continuationLoginRewardItem = Config.instance.ContinuationLoginRewardItemList.Find(a => a.LoginCount == (i + 1) && a.RewardNo == rewardNos[i]);
            if(continuationLoginRewardItem == null) {
                continue;
            }

            // Sprites load from asset bundles: the item icon by ItemId, and the frame by the
            // item's Grade padded to two digits, so grade 3 loads grd_03. The ItemList must
            // contain the item for the frame lookup to succeed.
            m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + i + "/ImageMask/ImageItems/item9/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + Config.instance.ContinuationLoginRewardItemList.Find(a => a.LoginCount == (i + 1) && a.RewardNo == rewardNos[i]).ItemId);
            m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + i + "/ImageMask/ImageItems/item9/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a => a.ItemId == continuationLoginRewardItem.ItemId).Grade.ToString("D2"));
            m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + i + "/ImageMask/ImageItems/item9/TextCount").gameObject.SetActive(true);
            m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + i + "/ImageMask/ImageItems/item9/TextCount").GetComponent<Text>().text = continuationLoginRewardItem.Count.ToString();

            HeroItem heroItem = SetHeroItem(continuationLoginRewardItem.ItemId, true);
            // Each slot's button is rebuilt. Old listeners are removed first so repeated updates
            // do not stack handlers, then a click sound and the item preview are added. The
            // delegates capture locals declared inside the loop, so each slot previews its own
            // item.
            m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + i + "/ImageMask/ImageItems/item9").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + i + "/ImageMask/ImageItems/item9").GetComponent<Button>().onClick.AddListener(delegate {
                OnPlaySound("BTN");
            });
            m_trnfBg.Find("Displays/Display4/ImageDisplay/ImageItems/Item" + i + "/ImageMask/ImageItems/item9").GetComponent<Button>().onClick.AddListener(delegate {
                DisplayHeroItem(heroItem, continuationLoginRewardItem.Count, true);
            });
        }

        OnContinuationStartRoullet();
    }

    /// <summary>
    /// Fills Display6 slots from m_nDailyAccessRewardRulletStartCount up to
    /// m_nDailyAccessMaxRoulletCnt, then starts the spin. rewardNos must hold one number per slot
    /// in that range, and each number must match an entry in DailyAccessRewardList.
    /// </summary>
    public void UpdateDailyAccessGetReward(int[] rewardNos) {
        int rewardNum = 0;
        m_arrayRewardNos = rewardNos;

        // Slot i reads rewardNos[i - start], so with a start of 2, item2 gets rewardNos[0] and
        // item3 gets rewardNos[1].
        for (int i = m_nDailyAccessRewardRulletStartCount; i < m_nDailyAccessMaxRoulletCnt; i++) {
            DailyAccessReward dailyAccessReward = Config.instance.DailyAccessRewardList.Find(a => a.RewardNo == rewardNos[rewardNum]);

            m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + i + "/ImageMask/ImageItems/item9/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + dailyAccessReward.ItemId);
            m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + i + "/ImageMask/ImageItems/item9/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a => a.ItemId == dailyAccessReward.ItemId).Grade.ToString("D2"));
            m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + i + "/ImageMask/ImageItems/item9/TextCount").gameObject.SetActive(true);
            m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + i + "/ImageMask/ImageItems/item9/TextCount").GetComponent<Text>().text = dailyAccessReward.Count.ToString();

            HeroItem heroItem = SetHeroItem(dailyAccessReward.ItemId, true);
            m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + i + "/ImageMask/ImageItems/item9").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + i + "/ImageMask/ImageItems/item9").GetComponent<Button>().onClick.AddListener(delegate {
                OnPlaySound("BTN");
            });
            m_trnfBg.Find("Displays/Display6/ImageBackground/ImageItems/item" + i + "/ImageMask/ImageItems/item9").GetComponent<Button>().onClick.AddListener(delegate {
                DisplayHeroItem(heroItem, dailyAccessReward.Count, true);
            });
            rewardNum++;
        }

         OnDailyAccessStartRoullet();
    }

    /// <summary>
    /// Builds an unowned, identified, unenchanted preview gear for an accumulate-login reward. Its
    /// elemental level is set to its tier's maximum and its socket count to the gear's maximum.
    /// Each stat is the MaxValue of the GearAttrList row for this gear, type and attribute: type 1
    /// fills the plain stats, type 2 the Opt stats and type 3 the Bless stats.
    /// </summary>
    private HeroGear SetHeroGear(AccumulateLoginRewardItem setGear) {
        // All attribute rows for this gear are fetched once, so each field can check that its row
        // is present before calling SetAttrValue.
        List<GearAttr> gearAttrList = Config.instance.GearAttrList.FindAll(a => a.GearId == setGear.GearId);
        HeroGear heroGear;

        // GearList must hold this GearId, and GearTierList must hold its tier. Find returns null
        // otherwise, and the property reads would throw.
        int tier = Config.instance.GearList.Find(a => a.GearId == setGear.GearId).Tier;

        // When an attribute row is absent, attrId 0 is passed, so SetAttrValue returns 0 unless a
        // row with attribute 0 exists. A gear with only a type 1 Strength row gets Strength at its
        // MaxValue and every other stat at 0. AttackSpeed and MoveSpeed keep their fractions,
        // while the int casts truncate the rest.
        HeroGear gear = new HeroGear() {
            AccountHeroGearId = string.Empty,
            GearId = setGear.GearId,
            Grade = setGear.GearGrade,
            Owned = false,
            Identified = true,
            EnchantLevel = 0,
            ElementalId = 0,
            ElementalLevel = Config.instance.GearTierList.Find(a => a.Tier == tier).MaxElementalLevel,
            SocketCount = Config.instance.GearList.Find(a => a.GearId == setGear.GearId).MaxSocketCount,
            
            Strength = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 1 && a.Type == 1) != null ? 1 : 0),
            Agility = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 2 && a.Type == 1) != null ? 2 : 0),
            Stamina = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 4 && a.Type == 1) != null ? 4 : 0),
            Intelligence = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 3 && a.Type == 1) != null ? 3 : 0),
            MaxHp = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 5 && a.Type == 1) != null ? 5 : 0),
            MaxMp = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 6 && a.Type == 1) != null ? 6 : 0),
            PhysicalOffense = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 7 && a.Type == 1) != null ? 7 : 0),
            MagicalOffense = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 8 && a.Type == 1) != null ? 8 : 0),
            PhysicalDefense = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 9 && a.Type == 1) != null ? 9 : 0),
            MagicalDefense = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 10 && a.Type == 1) != null ? 10 : 0),
            Accuracy = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 11 && a.Type == 1) != null ? 11 : 0),
            Dodge = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 12 && a.Type == 1) != null ? 12 : 0),
            Critical = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 13 && a.Type == 1) != null ? 13 : 0),
            Block = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 14 && a.Type == 1) != null ? 14 : 0),
            AttackSpeed = SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 15 && a.Type == 1) != null ? 15 : 0),
            MoveSpeed = SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 16 && a.Type == 1) != null ? 16 : 0),
            PhysicalOffenseAmp = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 17 && a.Type == 1) != null ? 17 : 0),
            MagicalOffenseAmp = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 18 && a.Type == 1) != null ? 18 : 0),
            PhysicalDefenseAmp = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 29 && a.Type == 1) != null ? 29 : 0),
            MagicalDefenseAmp = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 30 && a.Type == 1) != null ? 30 : 0),
            HpAmp = (int)SetAttrValue(setGear.GearId, 1, gearAttrList.Find(a => a.AttrId == 19 && a.Type == 1) != null ? 19 : 0),
            OptStrength = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 1 && a.Type == 2) != null ? 1 : 0),
            OptAgility = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 2 && a.Type == 2) != null ? 2 : 0),
            OptIntelligence = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 3 && a.Type == 2) != null ? 3 : 0),
            OptStamina = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 4 && a.Type == 2) != null ? 4 : 0),
            OptMaxHp = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 5 && a.Type == 2) != null ? 5 : 0),
            OptMaxMp = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 6 && a.Type == 2) != null ? 6 : 0),
            OptPhysicalOffense = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 7 && a.Type == 2) != null ? 7 : 0),
            OptMagicalOffense = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 8 && a.Type == 2) != null ? 8 : 0),
            OptPhysicalDefense = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 9 && a.Type == 2) != null ? 9 : 0),
            OptMagicalDefense = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 10 && a.Type == 2) != null ? 10 : 0),
            OptAccuracy = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 11 && a.Type == 2) != null ? 11 : 0),
            OptDodge = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 12 && a.Type == 2) != null ? 12 : 0),
            OptCritical = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 13 && a.Type == 2) != null ? 13 : 0),
            OptBlock = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 14 && a.Type == 2) != null ? 14 : 0),
            OptAttackSpeed = SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 15 && a.Type == 2) != null ? 15 : 0),
            OptMoveSpeed = SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 16 && a.Type == 2) != null ? 16 : 0),
            OptPhysicalOffenseAmp = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 17 && a.Type == 2) != null ? 17 : 0),
            OptMagicalOffenseAmp = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 18 && a.Type == 2) != null ? 18 : 0),
            OptHpAmp = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 19 && a.Type == 2) != null ? 19 : 0),
            OptMpAmp = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 20 && a.Type == 2) != null ? 20 : 0),
            OptHpPerSecond = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 21 && a.Type == 2) != null ? 21 : 0),
            OptMpPerSecond = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 22 && a.Type == 2) != null ? 22 : 0),
            OptHpPerHit = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 23 && a.Type == 2) != null ? 23 : 0),
            OptMpPerHit = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 24 && a.Type == 2) != null ? 24 : 0),
            OptAddDamage = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 25 && a.Type == 2) != null ? 25 : 0),
            OptDamageReduction = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 26 && a.Type == 2) != null ? 26 : 0),
            OptDamageReflex = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 27 && a.Type == 2) != null ? 27 : 0),
            OptAllStat = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 28 && a.Type == 2) != null ? 28 : 0),
            OptPhysicalDefenseAmp = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 29 && a.Type == 2) != null ? 29 : 0),
            OptMagicalDefenseAmp = (int)SetAttrValue(setGear.GearId, 2, gearAttrList.Find(a => a.AttrId == 30 && a.Type == 2) != null ? 30 : 0),
            BlessStrength = (int)SetAttrValue(setGear.GearId, 3, gearAttrList.Find(a => a.AttrId == 1 && a.Type == 3) != null ? 1 : 0),
            BlessAgility = (int)SetAttrValue(setGear.GearId, 3, gearAttrList.Find(a => a.AttrId == 2 && a.Type == 3) != null ? 2 : 0),
            BlessIntelligence = (int)SetAttrValue(setGear.GearId, 3, gearAttrList.Find(a => a.AttrId == 3 && a.Type == 3) != null ? 3 : 0),
            BlessStamina = (int)SetAttrValue(setGear.GearId, 3, gearAttrList.Find(a => a.AttrId == 4 && a.Type == 3) != null ? 4 : 0),
            BlessCritical = (int)SetAttrValue(setGear.GearId, 3, gearAttrList.Find(a => a.AttrId == 5 && a.Type == 3) != null ? 5 : 0),
            AttrEnchantLevel = 0,
        };
        heroGear = gear;
        return heroGear;
    }

    /// <summary>
    /// Returns the MaxValue of the first GearAttrList row matching gear, type and attribute, or 0
    /// when no row matches, so absent attributes read as zero.
    /// </summary>
    private float SetAttrValue(int gearId, int type, int attrId) {
        GearAttr gearAttr = Config.instance.GearAttrList.Find(a => a.GearId == gearId && a.Type == type && a.AttrId == attrId);
        if (gearAttr == null)
            return 0;
        if (gearAttr.MaxValue == 0)
            return 0.0f;

        return gearAttr.MaxValue;

    }

    /// <summary>
    /// Wraps an item id in a HeroItem for the preview popups. The roulette slots pass true, so
    /// their items are marked owned.
    /// </summary>
    private HeroItem SetHeroItem(int itemId, bool bOwn = false) {
        HeroItem heroItem = new HeroItem() {
            ItemId = itemId,
            Owned = bOwn,
        };

        return heroItem;
    }

    /// <summary>
    /// Replaces every EventTrigger entry on trnf with a single PointerClick entry. nType 1 plays
    /// the button sound, 2 plays the toggle sound, and any other value adds an entry with no
    /// listener. trnf must already carry an EventTrigger component.
    /// </summary>
    private void InsertSoundEvent(Transform trnf, int nType) {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.callback.RemoveAllListeners();
        entry.eventID = EventTriggerType.PointerClick;
        switch (nType) {
            case 1:
                entry.callback.AddListener(PlayButtonSound);
                break;
            case 2:
                entry.callback.AddListener(PlayToggleSound);
                break;
        }

        // Clearing first keeps repeated calls from stacking click sounds on the same control.
        trnf.GetComponent<EventTrigger>().triggers.Clear();
        trnf.GetComponent<EventTrigger>().triggers.Add(entry);
    }

    /// <summary>
    /// The signature matches the EventTrigger callback so the method can be added to the entry; the
    /// event data is ignored.
    /// </summary>
    private void PlayButtonSound(UnityEngine.EventSystems.BaseEventData data) {
        PlaySound("BTN");
    }

    /// <summary>
    /// Same callback shape as the button sound, but plays CHK for toggles.
    /// </summary>
    private void PlayToggleSound(UnityEngine.EventSystems.BaseEventData data) {
        PlaySound("CHK");
    }
    #endregion Display_Event

    #region UI_event
    /// <summary>
    /// Public wrapper that lets button listeners play a sound by name, such as the BTN used by the
    /// roulette slot buttons.
    /// </summary>
    public void OnPlaySound(string sSnd) {
        PlaySound(sSnd);
    }
    #endregion UI_event
    #endregion Methods
}
