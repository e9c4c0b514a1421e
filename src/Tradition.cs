/*
 * Holds one tradition level's costs, stat points, training reward amounts and intervals and slot
 * or socket counts, plus one list of TraditionBuff entries covering all heroes. Its values are
 * fixed after construction; only the buff list is open to Add. GetTraditionListByHeroId narrows
 * that shared list to the buffs of one hero.
 */
using System.Collections.Generic;

/// <summary>
/// A tradition (rebirth): what it costs and gives, its training rewards and its buffs.
/// </summary>
public class Tradition
{
	public Tradition(int nTraditionId, int nStatPoint, int nRequiredGold, int nRequiredMagicPowder, int nTrainingRewardExpInterval, int nTrainingRewardExp, int nStatPointResetUnOwnDia, int nMarbleStatLimit, int nMaxFP, int nTrainingRewardStarEssenseInterval, int nTrainingRewardStarEssense, int nPetEquipSlotCount, int nArenaRewardExp, int nArenaRewardAchievePoint, int nGouthanMineMineralExp, int nBeadSocketCount)
	{
		TraditionId = nTraditionId;
		StatPoint = nStatPoint;
		RequiredGold = nRequiredGold;
		RequiredMagicPowder = nRequiredMagicPowder;
		TrainingRewardExpInterval = nTrainingRewardExpInterval;
		TrainingRewardExp = nTrainingRewardExp;
		StatPointResetUnOwnDia = nStatPointResetUnOwnDia;
		MarbleStatLimit = nMarbleStatLimit;
		MaxFP = nMaxFP;
		TrainingRewardStarEssenseInterval = nTrainingRewardStarEssenseInterval;
		TrainingRewardStarEssense = nTrainingRewardStarEssense;
		PetEquipSlotCount = nPetEquipSlotCount;
		BeadSocketCount = nBeadSocketCount;
		TraditionBuffList = new List<TraditionBuff>();
	}

	public int TraditionId { get; private set; }
	public int StatPoint { get; private set; }
	public int RequiredGold { get; private set; }
	public int RequiredMagicPowder { get; private set; }
	public int TrainingRewardExpInterval { get; private set; }
	public int TrainingRewardExp { get; private set; }
	public int StatPointResetUnOwnDia { get; private set; }
	public int MarbleStatLimit { get; private set; }
	public int MaxFP { get; private set; }
	public int TrainingRewardStarEssenseInterval { get; private set; }
	public int TrainingRewardStarEssense { get; private set; }
	public int PetEquipSlotCount { get; private set; }
	public int BeadSocketCount { get; private set; }
	public List<TraditionBuff> TraditionBuffList { get; private set; }

	/// <summary>
	/// Returns a new list from List.FindAll with the buffs whose HeroId equals nHeroId, in list
	/// order; it is empty, never null, when none match, and changing it leaves TraditionBuffList
	/// untouched. Buffs for heroes 1, 2, 1 and nHeroId 1 give two entries.
	/// </summary>
	public List<TraditionBuff> GetTraditionListByHeroId(int nHeroId)
	{
		return TraditionBuffList.FindAll(a => a.HeroId == nHeroId);
	}
}
