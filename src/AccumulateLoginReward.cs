/*
 * Holds login-count reward data. An AccumulateLoginReward carries LoginCount, MagicPowder and
 * ReceivedLoginCount, plus a list of AccumulateLoginRewardItem entries. Each entry describes one
 * reward by RewardNo, Type and hero, gear or item fields.
 */
using System;
using System.Collections.Generic;
using ClientCommon.PacketData;

public class AccumulateLoginReward {
    public AccumulateLoginReward(int nLoginCount, int nMagicPowder, int nReceivedLoginCount) {
        this.LoginCount = nLoginCount;
        this.MagicPowder = nMagicPowder;
        this.ReceivedLoginCount = nReceivedLoginCount;
        // The item list starts empty; the constructor adds nothing to it.
        this.AccumulateLoginRewardItemList = new List<AccumulateLoginRewardItem>();
    }

    public int LoginCount { get; private set; }

    public int MagicPowder { get; private set; }

    /// <summary>
    /// Unlike the other properties, ReceivedLoginCount has a public setter, so any caller can
    /// change it after construction.
    /// </summary>
    public int ReceivedLoginCount { get; set; }

    public List<AccumulateLoginRewardItem> AccumulateLoginRewardItemList { get; private set; }
}

public class AccumulateLoginRewardItem {
    /// <summary>
    /// All eight values are fixed at construction, since every property has a private setter.
    /// </summary>
    public AccumulateLoginRewardItem(int nLoginCount, int nRewardNo, int nType, int nHeroId, int nGearId, int nGearGrade, int nItemId, int nItemCount) {
        this.LoginCount = nLoginCount;
        this.RewardNo = nRewardNo;
        this.Type = nType;
        this.HeroId = nHeroId;
        this.GearId = nGearId;
        this.GearGrade = nGearGrade;
        this.ItemId = nItemId;
        this.ItemCount = nItemCount;
    }

    public int LoginCount { get; private set; }

    public int RewardNo { get; private set; }

    public int Type { get; private set; }

    public int HeroId { get; private set; }

    public int GearId { get; private set; }

    public int GearGrade { get; private set; }

    public int ItemId { get; private set; }

    public int ItemCount { get; private set; }
}
