using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hero's stats and battle power: the server's base values, the points spent on stats, the
/// equipped gear and the buffs in effect. Every value is in its attribute's own unit (the
/// amplifying attributes in ten-thousandths), as FormatAttributeValue shows them.
/// </summary>
public partial class Character
{
	#region Base stats

	/// <summary>
	/// The stats the hero has from its level and marbles, without spent points or gear.
	/// </summary>
	public int Strength { get; set; }
	public int Stamina { get; set; }
	public int Agility { get; set; }
	public int Intelligence { get; set; }

	public int StatStrength { get; set; }
	public int StatStamina { get; set; }
	public int StatAgility { get; set; }
	public int StatIntelligence { get; set; }

	public int MaxHp { get; set; }
	public int MaxMp { get; set; }
	public int HpRecovery { get; set; }
	public int MpRecovery { get; set; }
	public int PhysicalOffense { get; set; }
	public int MagicalOffense { get; set; }
	public int PhysicalDefense { get; set; }
	public int MagicalDefense { get; set; }
	public int Accuracy { get; set; }
	public int Dodge { get; set; }
	public int Critical { get; set; }
	public int Block { get; set; }
	public float AttackSpeed { get; set; }
	public float MoveSpeed { get; set; }

	#endregion

	#region Totals

	private List<HeroGear> m_statGears = new List<HeroGear>();

	/// <summary>
	/// What the gear counted in the stats (UpdateCharacterStat) adds to each stat.
	/// </summary>
	public int EquipmentStrength { get; private set; }
	public int EquipmentStamina { get; private set; }
	public int EquipmentAgility { get; private set; }
	public int EquipmentIntelligence { get; private set; }

	/// <summary>
	/// The stats in full: base, spent points, gear and buffs.
	/// </summary>
	public int CharacterStrength { get { return Strength + StatStrength + EquipmentStrength + GetBuffStat(Attribute.Strength); } }
	public int CharacterStamina { get { return Stamina + StatStamina + EquipmentStamina + GetBuffStat(Attribute.Stamina); } }
	public int CharacterAgility { get { return Agility + StatAgility + EquipmentAgility + GetBuffStat(Attribute.Agility); } }
	public int CharacterIntelligence { get { return Intelligence + StatIntelligence + EquipmentIntelligence + GetBuffStat(Attribute.Intelligence); } }

	public float TotalMaxHp { get { return GetTotal(Attribute.MaxHp, m_statGears); } }
	public float TotalPhysicalOffense { get { return GetTotal(Attribute.PhysicalOffense, m_statGears); } }
	public float TotalMagicalOffense { get { return GetTotal(Attribute.MagicalOffense, m_statGears); } }
	public float TotalPhysicalDefense { get { return GetTotal(Attribute.PhysicalDefense, m_statGears); } }
	public float TotalMagicalDefense { get { return GetTotal(Attribute.MagicalDefense, m_statGears); } }
	public float TotalAccuracy { get { return GetTotal(Attribute.Accuracy, m_statGears); } }
	public float TotalDodge { get { return GetTotal(Attribute.Dodge, m_statGears); } }
	public float TotalCritical { get { return GetTotal(Attribute.Critical, m_statGears); } }
	public float TotalBlock { get { return GetTotal(Attribute.Block, m_statGears); } }
	public float TotalAttackSpeed { get { return GetTotal(Attribute.AttackSpeed, m_statGears); } }
	public float TotalMoveSpeed { get { return GetTotal(Attribute.MoveSpeed, m_statGears); } }

	/// <summary>
	/// Speeds while riding the pet and while flying: the pet's speed, and the mount tier's.
	/// </summary>
	public float RidePetMoveSpeed
	{
		get
		{
			HeroPet heroPet = HeroPet;
			return heroPet == null ? TotalMoveSpeed : heroPet.MoveSpeed;
		}
	}

	public float FlightMoveSpeed
	{
		get
		{
			MountTierLevel mountTierLevel = MountTierLevel;
			return mountTierLevel == null ? TotalMoveSpeed : mountTierLevel.MoveSpeed;
		}
	}

	/// <summary>
	/// Counts the given gear in the hero's stats.
	/// </summary>
	public void UpdateCharacterStat(List<EquippedHeroGear> equippedHeroGearList)
	{
		m_statGears = equippedHeroGearList.ConvertAll(a => a.HeroGear);

		EquipmentStrength = EquipmentStamina = EquipmentAgility = EquipmentIntelligence = 0;
		foreach (HeroGear heroGear in m_statGears)
		{
			EquipmentStrength += heroGear.TotalStrength + heroGear.TotalAllStat;
			EquipmentStamina += heroGear.TotalStamina + heroGear.TotalAllStat;
			EquipmentAgility += heroGear.TotalAgility + heroGear.TotalAllStat;
			EquipmentIntelligence += heroGear.TotalIntelligence + heroGear.TotalAllStat;
		}
	}

	/// <summary>
	/// An attribute in full: the base value, what the hero's own stats give through its weighting
	/// factors, what the gear gives (its stats weighted as the gear weights them), and the buffs.
	/// </summary>
	private float GetTotal(Attribute attr, List<HeroGear> gears)
	{
		float fValue = GetBaseValue(attr) + GetBuffValue(attr);

		Attribute stat = GetWeightingStat(attr);
		if (stat != 0)
			fValue += (GetOwnStat(stat) + GetBuffStat(stat)) * (float)GetStatWeightingFactor((int)attr);

		foreach (HeroGear heroGear in gears)
			fValue += GetGearValue(heroGear, attr);

		return fValue;
	}

	private float GetBaseValue(Attribute attr)
	{
		switch (attr)
		{
			case Attribute.MaxHp: return MaxHp;
			case Attribute.MaxMp: return MaxMp;
			case Attribute.PhysicalOffense: return PhysicalOffense;
			case Attribute.MagicalOffense: return MagicalOffense;
			case Attribute.PhysicalDefense: return PhysicalDefense;
			case Attribute.MagicalDefense: return MagicalDefense;
			case Attribute.Accuracy: return Accuracy;
			case Attribute.Dodge: return Dodge;
			case Attribute.Critical: return Critical;
			case Attribute.Block: return Block;
			case Attribute.AttackSpeed: return AttackSpeed;
			case Attribute.MoveSpeed: return MoveSpeed;
			default: return 0f;
		}
	}

	/// <summary>
	/// The stat an attribute grows with, as the gear's totals count it; 0 for none.
	/// </summary>
	private static Attribute GetWeightingStat(Attribute attr)
	{
		switch (attr)
		{
			case Attribute.MaxHp: return Attribute.Stamina;
			case Attribute.PhysicalOffense:
			case Attribute.PhysicalDefense: return Attribute.Strength;
			case Attribute.MagicalOffense:
			case Attribute.MagicalDefense: return Attribute.Intelligence;
			case Attribute.Accuracy:
			case Attribute.Dodge: return Attribute.Agility;
			default: return 0;
		}
	}

	private int GetOwnStat(Attribute stat)
	{
		switch (stat)
		{
			case Attribute.Strength: return Strength + StatStrength;
			case Attribute.Stamina: return Stamina + StatStamina;
			case Attribute.Agility: return Agility + StatAgility;
			case Attribute.Intelligence: return Intelligence + StatIntelligence;
			default: return 0;
		}
	}

	private int GetStatWeightingFactor(int nAttrId)
	{
		StatWeightingFactor factor = Config.instance.StatWeightingFactorList.Find(a => a.HeroId == CharacterId && a.AttrId == nAttrId);
		return factor == null ? 0 : factor.Value;
	}

	private static float GetGearValue(HeroGear heroGear, Attribute attr)
	{
		switch (attr)
		{
			case Attribute.MaxHp: return heroGear.TotalMaxHp;
			case Attribute.MaxMp: return heroGear.TotalMaxMp;
			case Attribute.PhysicalOffense: return heroGear.TotalPhysicalOffense;
			case Attribute.MagicalOffense: return heroGear.TotalMagicalOffense;
			case Attribute.PhysicalDefense: return heroGear.TotalPhysicalDefense;
			case Attribute.MagicalDefense: return heroGear.TotalMagicalDefense;
			case Attribute.Accuracy: return heroGear.TotalAccuracy;
			case Attribute.Dodge: return heroGear.TotalDodge;
			case Attribute.Critical: return heroGear.TotalCritical;
			case Attribute.Block: return heroGear.TotalBlock;
			case Attribute.AttackSpeed: return heroGear.TotalAttackSpeed;
			case Attribute.MoveSpeed: return heroGear.TotalMoveSpeed;
			case Attribute.PhysicalOffenseAmp: return heroGear.TotalPhysicalOffenseAmp * 10000f;
			case Attribute.MagicalOffenseAmp: return heroGear.TotalMagicalOffenseAmp * 10000f;
			case Attribute.PhysicalDefenseAmp: return heroGear.TotalPhysicalDefenseAmp * 10000f;
			case Attribute.MagicalDefenseAmp: return heroGear.TotalMagicalDefenseAmp * 10000f;
			case Attribute.HpAmp: return heroGear.TotalHpAmp * 10000f;
			case Attribute.HpPerHit: return heroGear.TotalHpPerHit;
			case Attribute.AddDamage: return heroGear.TotalAddDamage;
			case Attribute.DamageReduction: return heroGear.TotalDamageReduction;
			case Attribute.DamageReflex: return heroGear.TotalOptDamageReflex;
			default: return 0f;
		}
	}

	private int GetBuffStat(Attribute stat)
	{
		return Mathf.FloorToInt(GetBuffValue(stat) + GetBuffValue(Attribute.AllStat));
	}

	/// <summary>
	/// What the buffs in effect add to an attribute: title, achievement, VIP level, tradition,
	/// cleared chapters, gear sets, constellations, pets, and the timed buffs still running.
	/// </summary>
	private float GetBuffValue(Attribute attr)
	{
		int nAttrId = (int)attr;
		float fValue = 0f;

		Fame fame = CurrentFame;
		if (fame != null)
			fValue += SumBuffs(fame.FameBuffList, nAttrId);

		Achieve achieve = CurrentAchieve;
		if (achieve != null)
			fValue += SumBuffs(achieve.AchieveBuffList, nAttrId);

		VIPLevel vipLevel = GetMyVIPLevel();
		if (vipLevel != null)
			fValue += SumBuffs(vipLevel.VipLevelBuffList, nAttrId);

		Tradition tradition = Config.instance.TraditionList.Find(a => a.TraditionId == Tradition);
		if (tradition != null)
			fValue += SumBuffs(tradition.TraditionBuffList.FindAll(a => a.HeroId == CharacterId).ConvertAll(a => (BaseBuff)a), nAttrId);

		foreach (Chapter chapter in Config.instance.ChapterList)
		{
			if (chapter.ChapterId <= LastCompletedMainChapterId)
				fValue += SumBuffs(chapter.ChapterBuffList.ConvertAll(a => (BaseBuff)a), nAttrId);
		}

		EquippedGearEnchantSet enchantSet = Config.instance.EquippedGearEnchantSetList.Find(a => a.SetId == EnchantBuffID);
		if (enchantSet != null)
			fValue += SumBuffs(enchantSet.EquippedGearEnchantSetBuffList.ConvertAll(a => (BaseBuff)a), nAttrId);

		EquippedGearGradeSet gradeSet = Config.instance.EquippedGearGradeSetList.Find(a => a.SetId == GradeBuffID);
		if (gradeSet != null)
			fValue += SumBuffs(gradeSet.EquippedGearGradeSetBuffList.ConvertAll(a => (BaseBuff)a), nAttrId);

		fValue += GetConstellationBuff(nAttrId);
		fValue += GetPetBuff(attr, 0);

		float fNow = Time.realtimeSinceStartup;
		fValue += SumBuffs(BuffList.FindAll(a => a.EndTime > fNow), nAttrId);
		fValue += SumBuffs(GoldBuffList.FindAll(a => a.EndTime > fNow), nAttrId);
		fValue += SumBuffs(DiaBuffList.FindAll(a => a.EndTime > fNow), nAttrId);
		if (FullMoonBuff != null && FullMoonBuff.EndTime > fNow && FullMoonBuff.AttrId == nAttrId)
			fValue += FullMoonBuff.Value;

		return fValue;
	}

	private static float SumBuffs(List<BaseBuff> buffs, int nAttrId)
	{
		float fValue = 0f;
		foreach (BaseBuff buff in buffs)
		{
			if (buff.AttrId == nAttrId)
				fValue += buff.Value;
		}

		return fValue;
	}

	/// <summary>
	/// What the acquired constellation steps add to an attribute.
	/// </summary>
	public float GetConstellationBuff(int nAttrId)
	{
		float fValue = 0f;
		foreach (Constellation constellation in Config.instance.ConstellationList)
			fValue += constellation.GetAllStepBuffAttrValue(nAttrId);

		return fValue;
	}

	#endregion

	#region Battle power

	public int BattlePower { get; private set; }

	public void UpdateBattlePower()
	{
		BattlePower = GetBattlePower(m_statGears);
	}

	/// <summary>
	/// The battle power the hero would have wearing the gear in place of what it wears in that
	/// gear's slot.
	/// </summary>
	public int GetExpectBattlePower(HeroGear heroGear)
	{
		List<HeroGear> gears = m_statGears.FindAll(a => a.EquippedSlotId != heroGear.EquippedSlotId);
		gears.Add(heroGear);
		return GetBattlePower(gears);
	}

	/// <summary>
	/// Each attribute weighted by its factor and floored on its own, the hp and offenses first
	/// raised by their amplifiers, as the gear's BattlePoint counts.
	/// </summary>
	private int GetBattlePower(List<HeroGear> gears)
	{
		float fHpAmp = GetTotal(Attribute.HpAmp, gears) / 10000f;
		float fPhysicalOffenseAmp = GetTotal(Attribute.PhysicalOffenseAmp, gears) / 10000f;
		float fMagicalOffenseAmp = GetTotal(Attribute.MagicalOffenseAmp, gears) / 10000f;

		return Mathf.FloorToInt(GetTotal(Attribute.MaxHp, gears) * (1f + fHpAmp) * GetAttrWeightingFactor(Attribute.MaxHp))
			+ Mathf.FloorToInt(GetTotal(Attribute.PhysicalOffense, gears) * (1f + fPhysicalOffenseAmp) * GetAttrWeightingFactor(Attribute.PhysicalOffense))
			+ Mathf.FloorToInt(GetTotal(Attribute.MagicalOffense, gears) * (1f + fMagicalOffenseAmp) * GetAttrWeightingFactor(Attribute.MagicalOffense))
			+ Mathf.FloorToInt(GetTotal(Attribute.PhysicalDefense, gears) * GetAttrWeightingFactor(Attribute.PhysicalDefense))
			+ Mathf.FloorToInt(GetTotal(Attribute.MagicalDefense, gears) * GetAttrWeightingFactor(Attribute.MagicalDefense))
			+ Mathf.FloorToInt(GetTotal(Attribute.Accuracy, gears) * GetAttrWeightingFactor(Attribute.Accuracy))
			+ Mathf.FloorToInt(GetTotal(Attribute.Dodge, gears) * GetAttrWeightingFactor(Attribute.Dodge))
			+ Mathf.FloorToInt(GetTotal(Attribute.Critical, gears) * GetAttrWeightingFactor(Attribute.Critical))
			+ Mathf.FloorToInt(GetTotal(Attribute.Block, gears) * GetAttrWeightingFactor(Attribute.Block))
			+ Mathf.FloorToInt(GetTotal(Attribute.HpPerHit, gears) * GetAttrWeightingFactor(Attribute.HpPerHit))
			+ Mathf.FloorToInt(GetTotal(Attribute.AddDamage, gears) * GetAttrWeightingFactor(Attribute.AddDamage))
			+ Mathf.FloorToInt(GetTotal(Attribute.DamageReduction, gears) * GetAttrWeightingFactor(Attribute.DamageReduction))
			+ Mathf.FloorToInt(GetTotal(Attribute.DamageReflex, gears) * GetAttrWeightingFactor(Attribute.DamageReflex));
	}

	private static float GetAttrWeightingFactor(Attribute attr)
	{
		Attr attrData = Config.instance.AttrList.Find(a => a.AttrId == (int)attr);
		return attrData == null ? 0f : attrData.WeightingFactor / 10000f;
	}

	#endregion

	#region Gear sets

	public delegate void ToastDelegate(string sMsg, int type, ToastPosition position);

	/// <summary>
	/// The enchant set and the grade set in effect (their SetId), 0 for none.
	/// </summary>
	public int EnchantBuffID { get; private set; }
	public int GradeBuffID { get; private set; }

	/// <summary>
	/// Finds the best enchant and grade sets the counted gear reaches; a set newly reached is told
	/// by the toast unless this is the first count.
	/// </summary>
	public void UpdateSetBuff(ToastDelegate toast, bool bInit)
	{
		int nEnchantBuffId = 0;
		foreach (EquippedGearEnchantSet set in Config.instance.EquippedGearEnchantSetList)
		{
			if (m_statGears.FindAll(a => a.EnchantLevel >= set.EnchantLevel).Count >= set.Count && set.SetId > nEnchantBuffId)
				nEnchantBuffId = set.SetId;
		}

		int nGradeBuffId = 0;
		foreach (EquippedGearGradeSet set in Config.instance.EquippedGearGradeSetList)
		{
			if (m_statGears.FindAll(a => a.Grade >= set.Grade && (!set.Blessed || a.IsBlessed)).Count >= set.Count && set.SetId > nGradeBuffId)
				nGradeBuffId = set.SetId;
		}

		bool bEnchantReached = nEnchantBuffId > EnchantBuffID;
		bool bGradeReached = nGradeBuffId > GradeBuffID;
		EnchantBuffID = nEnchantBuffId;
		GradeBuffID = nGradeBuffId;

		if (bInit || toast == null)
			return;

		if (bEnchantReached)
			toast(string.Format(Config.instance.Dic["A03_BTN_022"], EnchantBuffID), 0, ToastPosition.Center);
		if (bGradeReached)
			toast(string.Format(Config.instance.Dic["A03_BTN_023"], GradeBuffID), 0, ToastPosition.Center);
	}

	/// <summary>
	/// Whether an enchant (grade) set option is in effect, which the set buttons mark.
	/// </summary>
	public bool CheckEnchantSetOptionNotification()
	{
		return EnchantBuffID > 0;
	}

	public bool CheckGradeSetOptionNotification()
	{
		return GradeBuffID > 0;
	}

	#endregion
}
