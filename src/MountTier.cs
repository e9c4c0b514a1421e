/*
 * Holds one mount tier's enchant and evolution costs, its free-fly flag and a list of per-level
 * entries that starts empty. GetUsableContents reads the shared Config.instance and reports, for
 * ten fixed content names, whether this tier meets each content's required mount tier. A content
 * with no config entry is reported as not usable.
 */
using System.Collections.Generic;

/// <summary>
/// A mount tier: enchanting and evolving it, its levels and the contents it opens.
/// </summary>
public class MountTier
{
	/// <summary>
	/// The name comes from Config.instance.Dic by sNameKey. The other values are stored as given
	/// and cannot be changed from outside afterwards.
	/// </summary>
	public MountTier(int nTier, string sName, string sNameKey, int nEnchantLevelUpRequiredExp, int nEnchantMaterialItemId, int nEnchantMaterialItemCount, int nEnchantExp, int nEnchantJackpotExp, int nEvolutionTierUpRequiredExp, int nEvolutionMaterialItemId, int nEvolutionMaterialItemCount, int nEvolutionExp, bool bFreeFlyEnabled)
	{
		Tier = nTier;
		Name = Config.instance.Dic[sNameKey];
		EnchantLevelUpRequiredExp = nEnchantLevelUpRequiredExp;
		EnchantMaterialItemId = nEnchantMaterialItemId;
		EnchantMaterialItemCount = nEnchantMaterialItemCount;
		EnchantExp = nEnchantExp;
		EnchantJackpotExp = nEnchantJackpotExp;
		EvolutionTierUpRequiredExp = nEvolutionTierUpRequiredExp;
		EvolutionMaterialItemId = nEvolutionMaterialItemId;
		EvolutionMaterialItemCount = nEvolutionMaterialItemCount;
		FreeFlyEnabled = bFreeFlyEnabled;
		// The level list starts empty. Because the setter is private, entries can only be added
		// through the list itself.
		MountTierLevelList = new List<MountTierLevel>();
	}

	public int Tier { get; private set; }
	public string Name { get; private set; }
	public int EnchantLevelUpRequiredExp { get; private set; }
	public int EnchantMaterialItemId { get; private set; }
	public int EnchantMaterialItemCount { get; private set; }
	public int EnchantExp { get; private set; }
	public int EnchantJackpotExp { get; private set; }
	public int EvolutionTierUpRequiredExp { get; private set; }
	public int EvolutionMaterialItemId { get; private set; }
	public int EvolutionMaterialItemCount { get; private set; }
	public bool FreeFlyEnabled { get; private set; }
	public List<MountTierLevel> MountTierLevelList { get; private set; }

	/// <summary>
	/// The contents that ask for a mount tier, by the name the flying mount panel shows them under,
	/// and whether this tier reaches it.
	/// </summary>
	public Dictionary<string, bool> GetUsableContents()
	{
		Config config = Config.instance;
		// A new dictionary is built on every call, so callers may change it without affecting
		// later calls. Each key is a fixed string added once, so Add never meets a duplicate here.
		Dictionary<string, bool> contents = new Dictionary<string, bool>();
		// A null config entry yields false instead of throwing, because && stops before
		// RequiredMountTier is read. Otherwise the content is usable when Tier is at least the
		// requirement. For example, Tier 3 against a requirement of 3 gives true, and against 4
		// gives false.
		contents.Add("CursedDock", config.CursedDock != null && Tier >= config.CursedDock.RequiredMountTier);
		contents.Add("AnkouTomb", config.AnkouTomb != null && Tier >= config.AnkouTomb.RequiredMountTier);
		contents.Add("TradeShip", config.TradeShip != null && Tier >= config.TradeShip.RequiredMountTier);
		contents.Add("FallenCity", config.FallenCity != null && Tier >= config.FallenCity.RequiredMountTier);
		contents.Add("SecretChamber", config.SecretChamber != null && Tier >= config.SecretChamber.RequiredMountTier);
		contents.Add("BossAnnihilation", config.BossAnnihilation != null && Tier >= config.BossAnnihilation.RequiredMountTier);
		contents.Add("Arena", config.Arena != null && Tier >= config.Arena.RequiredMountTier);
		// The key string is "TeamBattleField" while the config property is TeamBattlefield.
		// Lookups must use the key exactly as written here.
		contents.Add("TeamBattleField", config.TeamBattlefield != null && Tier >= config.TeamBattlefield.RequiredMountTier);
		contents.Add("JobBattleField", config.JobBattlefield != null && Tier >= config.JobBattlefield.RequiredMountTier);
		contents.Add("GuildBattleField", config.GuildBattlefield != null && Tier >= config.GuildBattlefield.RequiredMountTier);
		// All ten keys are always present, so a caller can index any of them without checking
		// first.
		return contents;
	}
}
