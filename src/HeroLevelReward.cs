/*
 * Holds one hero-level reward's number, hero level, gold and magic powder amounts, and a
 * ReceivedRewardNo that can be set after construction.
 */
using System.Collections.Generic;

public class HeroLevelReward
{
	#region Properties

	public int RewardNo { get; private set; }

	public int HeroLevel { get; private set; }

	public int OwnGold { get; private set; }

	public int MagicPowder { get; private set; }

	public int ReceivedRewardNo { get; set; }

	public List<HeroLevelRewardItem> HeroLevelRewardItemList { get; private set; }

	#endregion

	#region Constructors

	public HeroLevelReward(int nRewardNo, int nHeroLevel, int nOwnGold, int nMagicPowder, int nReceivedRewardNo)
	{
		RewardNo = nRewardNo;
		HeroLevel = nHeroLevel;
		OwnGold = nOwnGold;
		MagicPowder = nMagicPowder;
		ReceivedRewardNo = nReceivedRewardNo;

		// Starts empty; callers add HeroLevelRewardItem entries after construction.
		HeroLevelRewardItemList = new List<HeroLevelRewardItem>();
	}

	#endregion
}
