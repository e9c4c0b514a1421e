/*
 * Describes one VIP level: the total purchased dia needed to reach it, the features it switches
 * on, the extra counts and rates it grants, and its buffs and rewards. Every value is fixed after
 * construction except Rewardable, which can be set through its public setter or through
 * SetRewardable. The buff and reward lists start empty and are filled through their List
 * references.
 */
using System.Collections.Generic;

/// <summary>
/// A VIP level: the dia it asks for, what it opens and adds, its buffs and rewards.
/// </summary>
public class VIPLevel
{
	public VIPLevel(int nVipLevel, int nRequiredTotalPurchasedDia, int nRewardMagicPowder, bool bTeleportEnabled, bool bRemoteWarehouseEnabled, bool bDailyQuestCompleteEnabled, bool bFieldOfHonorWaitingTimeRemoved, int nAdditionalEnchantSuccessRate, int nResurrectionCount, int nAdditionalUseGoldCount, int nAdditionalActivePoint, int nFieldOfHonorBuyLimitCount, bool bTraining2xExpEnabled, bool bTraining4xExpEnabled, int nAdditionalTombEnterCount, int nAdditionalTradeShipEnterCount, int nAdditionalExchangeGoldCount, int nAdditionalExchangeOwnGoldCount, int nAdditionalExchangeDiaCount, int nAdditionalExchangeOwnDiaCount, bool bVipBossDungeonEnabled, bool bVipGoldDungeonEnabled, bool bRewardable, int nRewardStarEssence, bool bRemotePotionShopEnabled)
	{
		VipLevel = nVipLevel;
		// Stored as an int, the same type as WPDAccountHero.totalPurchasedDia, so the two compare
		// without conversion.
		RequiredTotalPurchasedDia = nRequiredTotalPurchasedDia;
		RewardMagicPowder = nRewardMagicPowder;
		TeleportEnabled = bTeleportEnabled;
		RemoteWarehouseEnabled = bRemoteWarehouseEnabled;
		DailyQuestCompleteEnabled = bDailyQuestCompleteEnabled;
		AdditionalEnchantSuccessRate = nAdditionalEnchantSuccessRate;
		ResurrectionCount = nResurrectionCount;
		AdditionalUseGoldCount = nAdditionalUseGoldCount;
		AdditionalActivePoint = nAdditionalActivePoint;
		FieldOfHonorBuyLimitCount = nFieldOfHonorBuyLimitCount;
		// Training2xExpEnabled and Training4xExpEnabled are separate flags; the constructor does
		// not stop both from being true.
		Training2xExpEnabled = bTraining2xExpEnabled;
		Training4xExpEnabled = bTraining4xExpEnabled;
		AdditionalTombEnterCount = nAdditionalTombEnterCount;
		AdditionalTradeShipEnterCount = nAdditionalTradeShipEnterCount;
		AdditionalExchangeOwnGoldCount = nAdditionalExchangeOwnGoldCount;
		AdditionalExchangeDiaCount = nAdditionalExchangeDiaCount;
		AdditionalExchangeOwnDiaCount = nAdditionalExchangeOwnDiaCount;
		Rewardable = bRewardable;
		RewardStarEssence = nRewardStarEssence;
		RemotePotionShopEnabled = bRemotePotionShopEnabled;
		// VipLevelBuffList is typed as BaseBuff, so any subtype of BaseBuff can be added to it.
		VipLevelBuffList = new List<BaseBuff>();
		VipLevelRewardList = new List<VipLevelReward>();
	}

	public int VipLevel { get; private set; }
	public int RequiredTotalPurchasedDia { get; private set; }
	public int RewardMagicPowder { get; private set; }
	public bool TeleportEnabled { get; private set; }
	public bool RemoteWarehouseEnabled { get; private set; }
	public bool DailyQuestCompleteEnabled { get; private set; }
	public int AdditionalEnchantSuccessRate { get; private set; }
	public int ResurrectionCount { get; private set; }
	public int AdditionalUseGoldCount { get; private set; }
	public int AdditionalActivePoint { get; private set; }
	public int FieldOfHonorBuyLimitCount { get; private set; }
	public bool Training2xExpEnabled { get; private set; }
	public bool Training4xExpEnabled { get; private set; }
	public int AdditionalTombEnterCount { get; private set; }
	public int AdditionalTradeShipEnterCount { get; private set; }
	public int AdditionalExchangeOwnGoldCount { get; private set; }
	public int AdditionalExchangeDiaCount { get; private set; }
	public int AdditionalExchangeOwnDiaCount { get; private set; }
	/// <summary>
	/// Rewardable starts from bRewardable; both this setter and SetRewardable write it.
	/// </summary>
	public bool Rewardable { get; set; }
	public int RewardStarEssence { get; private set; }
	public bool RemotePotionShopEnabled { get; private set; }
	public List<BaseBuff> VipLevelBuffList { get; private set; }
	public List<VipLevelReward> VipLevelRewardList { get; private set; }

	/// <summary>
	/// Overwrites Rewardable with bRewardable, the same effect as assigning the property directly.
	/// </summary>
	public void SetRewardable(bool bRewardable)
	{
		Rewardable = bRewardable;
	}
}
