/*
 * Models one piece of hero gear on the client. The constructors copy rolled base, option and
 * blessing values from a packet record, and the getters layer config-driven bonuses on top of them
 * to produce display totals and a battle point score. Assigning GearId resolves the static Gear
 * definition from Config, and most derived members read that definition, so GearId must be set
 * before them. Base stat getters add the bonus for the current EnchantLevel. Total getters then
 * add options, socket items, attribute-enchant and rune values and, for several, a hero-specific
 * multiple of a primary stat. BattlePoint weights these totals from the attribute table, and
 * GetBattlePoint recomputes the score as if the enchant and attribute-enchant levels were
 * different.
 */
using System;
using System.Collections.Generic;
using ClientCommon.PacketData;
using UnityEngine;

public class HeroGear : CItem
{
	/// <summary>
	/// Raw gear id. The enchant-level lookups match on this value rather than on the resolved
	/// m_gear.
	/// </summary>
	private int m_nGearId;

	/// <summary>
	/// The base stat fields below hold only the rolled values. The matching public getters add the
	/// enchant-level bonus and return 0 when the stored value is not positive.
	/// </summary>
	private int m_nStrength;

	private int m_nAgility;

	private int m_nStamina;

	private int m_Intelligence;

	private int m_nMaxHp;

	private int m_nMaxMp;

	private int m_nPhysicalOffense;

	private int m_nMagicalOffense;

	private int m_nPhysicalDefense;

	private int m_nMagicalDefense;

	private int m_nAccuracy;

	private int m_nDodge;

	private int m_nCritical;

	private int m_nBlock;

	private float m_fAttackSpeed;

	private float m_fMoveSpeed;

	/// <summary>
	/// When true, every Required* getter reports 0, so the level and stat checks in
	/// GetGearEquipable compare against 0.
	/// </summary>
	private bool m_bEquipRequirementIgnored;

	/// <summary>
	/// Static definition resolved by the GearId setter. The parameterless constructor never sets
	/// it. GearType, PhysicalOffense, the Required* getters and the other pass-through members
	/// dereference it.
	/// </summary>
	private Gear m_gear;

	/// <summary>
	/// String form of the account record id. The account constructor also uses it as the key that
	/// ties each rune to this gear.
	/// </summary>
	public string AccountHeroGearId
	{
		get;
		set;
	}

	public int GearId
	{
		get
		{
			return this.m_nGearId;
		}
		set
		{
			this.m_nGearId = value;
			// Re-resolved on every assignment. List.Find yields the type's default when nothing
			// matches, so an id missing from GearList leaves no usable definition.
			this.m_gear = Config.instance.GearList.Find((Gear a) => a.GearId == this.m_nGearId);
		}
	}

	public int Grade
	{
		get;
		set;
	}

	public bool Owned
	{
		get;
		set;
	}

	public bool Identified
	{
		get;
		set;
	}

	public int EnchantLevel
	{
		get;
		set;
	}

	public int ElementalId
	{
		get;
		set;
	}

	public int ElementalLevel
	{
		get;
		set;
	}

	public int SocketCount
	{
		get;
		set;
	}

	public int SkillDegree
	{
		get;
		set;
	}

	public bool EquipRequirementIgnored
	{
		get
		{
			return this.m_bEquipRequirementIgnored;
		}
		set
		{
			this.m_bEquipRequirementIgnored = value;
		}
	}

	/// <summary>
	/// Auto-properties despite the m_ prefix. They are the raw storage behind PhysicalOffenseAmp
	/// and the other amp getters further down, which add enchant bonuses on read.
	/// </summary>
	public int m_nPhysicalOffenseAmp
	{
		get;
		set;
	}

	public int m_nMagicalOffenseAmp
	{
		get;
		set;
	}

	public int m_nPhysicalDefenseAmp
	{
		get;
		set;
	}

	public int m_nMagicalDefenseAmp
	{
		get;
		set;
	}

	public int m_nHpAmp
	{
		get;
		set;
	}

	/// <summary>
	/// Example: a stored 10 with an enchant-level value of 5.7 for attribute id 1 returns 15,
	/// because the float is truncated before adding. A stored 0 returns 0 whatever the enchant
	/// table holds, so enchanting never adds a stat the gear did not roll.
	/// </summary>
	public int Strength
	{
		get
		{
			if (this.m_nStrength <= 0)
			{
				return 0;
			}
			return this.m_nStrength + (int)this.GetEnchantLevelAttrValue(1);
		}
		set
		{
			this.m_nStrength = value;
		}
	}

	public int Agility
	{
		get
		{
			if (this.m_nAgility <= 0)
			{
				return 0;
			}
			return this.m_nAgility + (int)this.GetEnchantLevelAttrValue(2);
		}
		set
		{
			this.m_nAgility = value;
		}
	}

	public int Stamina
	{
		get
		{
			if (this.m_nStamina <= 0)
			{
				return 0;
			}
			return this.m_nStamina + (int)this.GetEnchantLevelAttrValue(4);
		}
		set
		{
			this.m_nStamina = value;
		}
	}

	public int Intelligence
	{
		get
		{
			if (this.m_Intelligence <= 0)
			{
				return 0;
			}
			return this.m_Intelligence + (int)this.GetEnchantLevelAttrValue(3);
		}
		set
		{
			this.m_Intelligence = value;
		}
	}

	public int MaxHp
	{
		get
		{
			if (this.m_nMaxHp <= 0)
			{
				return 0;
			}
			return this.m_nMaxHp + (int)this.GetEnchantLevelAttrValue(5);
		}
		set
		{
			this.m_nMaxHp = value;
		}
	}

	public int MaxMp
	{
		get
		{
			if (this.m_nMaxMp <= 0)
			{
				return 0;
			}
			return this.m_nMaxMp + (int)this.GetEnchantLevelAttrValue(6);
		}
		set
		{
			this.m_nMaxMp = value;
		}
	}

	/// <summary>
	/// When the definition's EquippedSlotId is 6, the enchanted value is scaled by the gear's
	/// offense factor for the current Grade and SkillDegree and then truncated. For example, base
	/// 100 plus enchant 20 with factor 1.5 gives 180. Other slots just add the enchant bonus.
	/// </summary>
	public int PhysicalOffense
	{
		get
		{
			if (this.m_nPhysicalOffense <= 0)
			{
				return 0;
			}
			if (this.m_gear.EquippedSlotId == 6)
			{
				return (int)((this.m_nPhysicalOffense + (int)this.GetEnchantLevelAttrValue(7)) * this.m_gear.GetOffenseFactor(this.Grade, this.SkillDegree));
			}
			return this.m_nPhysicalOffense + (int)this.GetEnchantLevelAttrValue(7);
		}
		set
		{
			this.m_nPhysicalOffense = value;
		}
	}

	/// <summary>
	/// Uses the same slot-6 scaling as PhysicalOffense, with enchant attribute id 8.
	/// </summary>
	public int MagicalOffense
	{
		get
		{
			if (this.m_nMagicalOffense <= 0)
			{
				return 0;
			}
			if (this.m_gear.EquippedSlotId == 6)
			{
				return (int)((this.m_nMagicalOffense + (int)this.GetEnchantLevelAttrValue(8)) * this.m_gear.GetOffenseFactor(this.Grade, this.SkillDegree));
			}
			return this.m_nMagicalOffense + (int)this.GetEnchantLevelAttrValue(8);
		}
		set
		{
			this.m_nMagicalOffense = value;
		}
	}

	public int PhysicalDefense
	{
		get
		{
			if (this.m_nPhysicalDefense <= 0)
			{
				return 0;
			}
			return this.m_nPhysicalDefense + (int)this.GetEnchantLevelAttrValue(9);
		}
		set
		{
			this.m_nPhysicalDefense = value;
		}
	}

	public int MagicalDefense
	{
		get
		{
			if (this.m_nMagicalDefense <= 0)
			{
				return 0;
			}
			return this.m_nMagicalDefense + (int)this.GetEnchantLevelAttrValue(10);
		}
		set
		{
			this.m_nMagicalDefense = value;
		}
	}

	public int Accuracy
	{
		get
		{
			if (this.m_nAccuracy <= 0)
			{
				return 0;
			}
			return this.m_nAccuracy + (int)this.GetEnchantLevelAttrValue(11);
		}
		set
		{
			this.m_nAccuracy = value;
		}
	}

	public int Dodge
	{
		get
		{
			if (this.m_nDodge <= 0)
			{
				return 0;
			}
			return this.m_nDodge + (int)this.GetEnchantLevelAttrValue(12);
		}
		set
		{
			this.m_nDodge = value;
		}
	}

	public int Critical
	{
		get
		{
			if (this.m_nCritical <= 0)
			{
				return 0;
			}
			return this.m_nCritical + (int)this.GetEnchantLevelAttrValue(13);
		}
		set
		{
			this.m_nCritical = value;
		}
	}

	public int Block
	{
		get
		{
			if (this.m_nBlock <= 0)
			{
				return 0;
			}
			return this.m_nBlock + (int)this.GetEnchantLevelAttrValue(14);
		}
		set
		{
			this.m_nBlock = value;
		}
	}

	/// <summary>
	/// The float stats keep the enchant bonus fractional instead of truncating it as the int
	/// getters do.
	/// </summary>
	public float AttackSpeed
	{
		get
		{
			if (this.m_fAttackSpeed <= 0f)
			{
				return 0f;
			}
			return this.m_fAttackSpeed + this.GetEnchantLevelAttrValue(15);
		}
		set
		{
			this.m_fAttackSpeed = value;
		}
	}

	public float MoveSpeed
	{
		get
		{
			if (this.m_fMoveSpeed <= 0f)
			{
				return 0f;
			}
			return this.m_fMoveSpeed + this.GetEnchantLevelAttrValue(16);
		}
		set
		{
			this.m_fMoveSpeed = value;
		}
	}

	public int PhysicalOffenseAmp
	{
		get
		{
			if (this.m_nPhysicalOffenseAmp <= 0)
			{
				return 0;
			}
			return this.m_nPhysicalOffenseAmp + (int)this.GetEnchantLevelAttrValue(17);
		}
		set
		{
			this.m_nPhysicalOffenseAmp = value;
		}
	}

	public int MagicalOffenseAmp
	{
		get
		{
			if (this.m_nMagicalOffenseAmp <= 0)
			{
				return 0;
			}
			return this.m_nMagicalOffenseAmp + (int)this.GetEnchantLevelAttrValue(18);
		}
		set
		{
			this.m_nMagicalOffenseAmp = value;
		}
	}

	/// <summary>
	/// The defense amps look up enchant attribute ids 29 and 30. The socket sums in
	/// TotalPhysicalDefenseAmp and TotalMagicalDefenseAmp use the same ids.
	/// </summary>
	public int PhysicalDefenseAmp
	{
		get
		{
			if (this.m_nPhysicalDefenseAmp <= 0)
			{
				return 0;
			}
			return this.m_nPhysicalDefenseAmp + (int)this.GetEnchantLevelAttrValue(29);
		}
		set
		{
			this.m_nPhysicalDefenseAmp = value;
		}
	}

	public int MagicalDefenseAmp
	{
		get
		{
			if (this.m_nMagicalDefenseAmp <= 0)
			{
				return 0;
			}
			return this.m_nMagicalDefenseAmp + (int)this.GetEnchantLevelAttrValue(30);
		}
		set
		{
			this.m_nMagicalDefenseAmp = value;
		}
	}

	public int HpAmp
	{
		get
		{
			if (this.m_nHpAmp <= 0)
			{
				return 0;
			}
			return this.m_nHpAmp + (int)this.GetEnchantLevelAttrValue(19);
		}
		set
		{
			this.m_nHpAmp = value;
		}
	}

	/// <summary>
	/// Option and blessing values are stored as received and get no enchant bonus. The Total
	/// getters add them after the enchanted base values.
	/// </summary>
	public int OptStrength
	{
		get;
		set;
	}

	public int OptAgility
	{
		get;
		set;
	}

	public int OptIntelligence
	{
		get;
		set;
	}

	public int OptStamina
	{
		get;
		set;
	}

	public int OptMaxHp
	{
		get;
		set;
	}

	public int OptMaxMp
	{
		get;
		set;
	}

	public int OptPhysicalOffense
	{
		get;
		set;
	}

	public int OptMagicalOffense
	{
		get;
		set;
	}

	public int OptPhysicalDefense
	{
		get;
		set;
	}

	public int OptMagicalDefense
	{
		get;
		set;
	}

	public int OptAccuracy
	{
		get;
		set;
	}

	public int OptDodge
	{
		get;
		set;
	}

	public int OptCritical
	{
		get;
		set;
	}

	public int OptBlock
	{
		get;
		set;
	}

	public float OptAttackSpeed
	{
		get;
		set;
	}

	public float OptMoveSpeed
	{
		get;
		set;
	}

	public int OptPhysicalOffenseAmp
	{
		get;
		set;
	}

	public int OptMagicalOffenseAmp
	{
		get;
		set;
	}

	public int OptHpAmp
	{
		get;
		set;
	}

	public int OptMpAmp
	{
		get;
		set;
	}

	public int OptHpPerSecond
	{
		get;
		set;
	}

	public int OptMpPerSecond
	{
		get;
		set;
	}

	public int OptHpPerHit
	{
		get;
		set;
	}

	public int OptMpPerHit
	{
		get;
		set;
	}

	public int OptAddDamage
	{
		get;
		set;
	}

	public int OptDamageReduction
	{
		get;
		set;
	}

	public int OptDamageReflex
	{
		get;
		set;
	}

	public int OptAllStat
	{
		get;
		set;
	}

	public int OptPhysicalDefenseAmp
	{
		get;
		set;
	}

	public int OptMagicalDefenseAmp
	{
		get;
		set;
	}

	/// <summary>
	/// True when the five blessing values sum to more than zero. ItemName then inserts a dictionary
	/// text prefix.
	/// </summary>
	public bool IsBlessed
	{
		get
		{
			return this.BlessStrength + this.BlessAgility + this.BlessIntelligence + this.BlessStamina + this.BlessCritical > 0;
		}
	}

	public int BlessStrength
	{
		get;
		set;
	}

	public int BlessAgility
	{
		get;
		set;
	}

	public int BlessIntelligence
	{
		get;
		set;
	}

	public int BlessStamina
	{
		get;
		set;
	}

	public int BlessCritical
	{
		get;
		set;
	}

	public int AttrEnchantLevel
	{
		get;
		set;
	}

	public List<HeroGearSocket> HeroGearSocketList
	{
		get;
		set;
	}

	public List<HeroGearRune> HeroGearRuneList
	{
		get;
		set;
	}

	/// <summary>
	/// Each primary stat total is the enchanted base plus the option value plus the blessing value.
	/// Example: Strength 15, OptStrength 3 and BlessStrength 2 give 20.
	/// </summary>
	public int TotalStrength
	{
		get
		{
			return this.Strength + this.OptStrength + this.BlessStrength;
		}
	}

	public int TotalAgility
	{
		get
		{
			return this.Agility + this.OptAgility + this.BlessAgility;
		}
	}

	public int TotalIntelligence
	{
		get
		{
			return this.Intelligence + this.OptIntelligence + this.BlessIntelligence;
		}
	}

	public int TotalStamina
	{
		get
		{
			return this.Stamina + this.OptStamina + this.BlessStamina;
		}
	}

	/// <summary>
	/// The composite totals share one shape: a primary stat times the hero's weighting factor, plus
	/// the enchanted base, option, socket items, attribute enchant and rune. Example: TotalStamina
	/// 20 with factor 3 gives 60; adding MaxHp 500, OptMaxHp 40, socket 10, attribute enchant 25
	/// and rune 15 gives 650.
	/// </summary>
	public float TotalMaxHp
	{
		get
		{
			return (float)this.TotalStamina * this.GetStatWeightingFactor(5) + (float)this.MaxHp + (float)this.OptMaxHp + (float)this.GetSocketAttrValue(5) + this.GetGearAttrEnchantLevelAttr(Attribute.MaxHp) + this.GetRuneEnchantValue(Attribute.MaxHp);
		}
	}

	/// <summary>
	/// Amp totals are stored in ten-thousandths. HpAmp 500, OptHpAmp 300 and a socket value of 200
	/// sum to 1000, which is returned as 0.1. BattlePoint then multiplies TotalMaxHp by 1.1.
	/// </summary>
	public float TotalHpAmp
	{
		get
		{
			return ((float)this.HpAmp + (float)this.OptHpAmp + (float)this.GetSocketAttrValue(19)) / 10000f;
		}
	}

	public float TotalAccuracy
	{
		get
		{
			return (float)this.TotalAgility * this.GetStatWeightingFactor(11) + (float)this.Accuracy + (float)this.OptAccuracy + (float)this.GetSocketAttrValue(11) + this.GetGearAttrEnchantLevelAttr(Attribute.Accuracy) + this.GetRuneEnchantValue(Attribute.Accuracy);
		}
	}

	public float TotalDodge
	{
		get
		{
			return (float)this.TotalAgility * this.GetStatWeightingFactor(12) + (float)this.Dodge + (float)this.OptDodge + (float)this.GetSocketAttrValue(12) + this.GetGearAttrEnchantLevelAttr(Attribute.Dodge) + this.GetRuneEnchantValue(Attribute.Dodge);
		}
	}

	/// <summary>
	/// Critical adds no primary-stat, socket, attribute-enchant or rune term.
	/// </summary>
	public float TotalCritical
	{
		get
		{
			return (float)(this.Critical + this.OptCritical + this.BlessCritical);
		}
	}

	/// <summary>
	/// Block adds the attribute-enchant value but no socket or rune term.
	/// </summary>
	public float TotalBlock
	{
		get
		{
			return (float)this.Block + (float)this.OptBlock + this.GetGearAttrEnchantLevelAttr(Attribute.Block);
		}
	}

	public float TotalPhysicalOffense
	{
		get
		{
			return (float)this.TotalStrength * this.GetStatWeightingFactor(7) + (float)this.PhysicalOffense + (float)this.OptPhysicalOffense + (float)this.GetSocketAttrValue(7) + this.GetGearAttrEnchantLevelAttr(Attribute.PhysicalOffense) + this.GetRuneEnchantValue(Attribute.PhysicalOffense);
		}
	}

	public float TotalPhysicalOffenseAmp
	{
		get
		{
			return ((float)this.PhysicalOffenseAmp + (float)this.OptPhysicalOffenseAmp + (float)this.GetSocketAttrValue(17)) / 10000f;
		}
	}

	public float TotalMagicalOffense
	{
		get
		{
			return (float)this.TotalIntelligence * this.GetStatWeightingFactor(8) + (float)this.MagicalOffense + (float)this.OptMagicalOffense + (float)this.GetSocketAttrValue(8) + this.GetGearAttrEnchantLevelAttr(Attribute.MagicalOffense) + this.GetRuneEnchantValue(Attribute.MagicalOffense);
		}
	}

	public float TotalMagicalOffenseAmp
	{
		get
		{
			return ((float)this.MagicalOffenseAmp + (float)this.OptMagicalOffenseAmp + (float)this.GetSocketAttrValue(18)) / 10000f;
		}
	}

	public float TotalPhysicalDefense
	{
		get
		{
			return (float)this.TotalStrength * this.GetStatWeightingFactor(9) + (float)this.PhysicalDefense + (float)this.OptPhysicalDefense + (float)this.GetSocketAttrValue(9) + this.GetGearAttrEnchantLevelAttr(Attribute.PhysicalDefense) + this.GetRuneEnchantValue(Attribute.PhysicalDefense);
		}
	}

	public float TotalPhysicalDefenseAmp
	{
		get
		{
			return ((float)this.PhysicalDefenseAmp + (float)this.OptPhysicalDefenseAmp + (float)this.GetSocketAttrValue(29)) / 10000f;
		}
	}

	public float TotalMagicalDefense
	{
		get
		{
			return (float)this.TotalIntelligence * this.GetStatWeightingFactor(10) + (float)this.MagicalDefense + (float)this.OptMagicalDefense + (float)this.GetSocketAttrValue(10) + this.GetGearAttrEnchantLevelAttr(Attribute.MagicalDefense) + this.GetRuneEnchantValue(Attribute.MagicalDefense);
		}
	}

	public float TotalMagicalDefenseAmp
	{
		get
		{
			return ((float)this.MagicalDefenseAmp + (float)this.OptMagicalDefenseAmp + (float)this.GetSocketAttrValue(30)) / 10000f;
		}
	}

	public int TotalElementalLevelValue
	{
		get
		{
			return 0;
		}
	}

	/// <summary>
	/// Each of these smaller totals sums only the sources written in it. For example, TotalHpPerHit
	/// adds sockets and runes, while TotalAddDamage adds only runes.
	/// </summary>
	public int TotalHpPerHit
	{
		get
		{
			return this.OptHpPerHit + this.GetSocketAttrValue(23) + (int)this.GetRuneEnchantValue(Attribute.HpPerHit);
		}
	}

	public int TotalAddDamage
	{
		get
		{
			return this.OptAddDamage + (int)this.GetRuneEnchantValue(Attribute.AddDamage);
		}
	}

	public int TotalDamageReduction
	{
		get
		{
			return this.OptDamageReduction + (int)this.GetRuneEnchantValue(Attribute.DamageReduction);
		}
	}

	public int TotalOptDamageReflex
	{
		get
		{
			return this.OptDamageReflex;
		}
	}

	/// <summary>
	/// AttackSpeed is already a float, so the cast changes nothing. The option value is added
	/// unscaled.
	/// </summary>
	public float TotalAttackSpeed
	{
		get
		{
			return (float)this.AttackSpeed + this.OptAttackSpeed;
		}
	}

	public int TotalHpPerSecond
	{
		get
		{
			return this.OptHpPerSecond;
		}
	}

	public float TotalMaxMp
	{
		get
		{
			return (float)this.MaxMp + (float)this.OptMaxMp + (float)this.GetSocketAttrValue(6);
		}
	}

	public int TotalMpPerSecond
	{
		get
		{
			return this.OptMpPerSecond;
		}
	}

	public int TotalMpPerHit
	{
		get
		{
			return this.OptMpPerHit + this.GetSocketAttrValue(24);
		}
	}

	public int TotalMpAmp
	{
		get
		{
			return this.OptMpAmp;
		}
	}

	public int TotalAllStat
	{
		get
		{
			return this.OptAllStat;
		}
	}

	public float TotalMoveSpeed
	{
		get
		{
			return (float)this.MoveSpeed + this.OptMoveSpeed;
		}
	}

	/// <summary>
	/// Each weighted term is floored separately before the terms are summed, so fractions are
	/// dropped per term. The HP and offense terms are first scaled by one plus their amp total.
	/// Example: TotalMaxHp 1000, TotalHpAmp 0.1 and a factor of 2500 (0.25 after
	/// GetAttrWeightingFactor) contribute floor(1000 × 1.1 × 0.25) = 275.
	/// </summary>
	public int BattlePoint
	{
		get
		{
			return Mathf.FloorToInt(this.TotalMaxHp * (1f + this.TotalHpAmp) * this.GetAttrWeightingFactor(5)) + Mathf.FloorToInt(this.TotalAccuracy * this.GetAttrWeightingFactor(11)) + Mathf.FloorToInt(this.TotalDodge * this.GetAttrWeightingFactor(12)) + Mathf.FloorToInt(this.TotalCritical * this.GetAttrWeightingFactor(13)) + Mathf.FloorToInt(this.TotalBlock * this.GetAttrWeightingFactor(14)) + Mathf.FloorToInt(this.TotalMagicalOffense * (1f + this.TotalMagicalOffenseAmp) * this.GetAttrWeightingFactor(8)) + Mathf.FloorToInt(this.TotalPhysicalOffense * (1f + this.TotalPhysicalOffenseAmp) * this.GetAttrWeightingFactor(7)) + Mathf.FloorToInt(this.TotalPhysicalDefense * this.GetAttrWeightingFactor(9)) + Mathf.FloorToInt(this.TotalMagicalDefense * this.GetAttrWeightingFactor(10)) + Mathf.FloorToInt(this.TotalHpPerHit * this.GetAttrWeightingFactor(23)) + Mathf.FloorToInt(this.TotalAddDamage * this.GetAttrWeightingFactor(25)) + Mathf.FloorToInt(this.TotalDamageReduction * this.GetAttrWeightingFactor(26)) + Mathf.FloorToInt(this.TotalOptDamageReflex * this.GetAttrWeightingFactor(27));
		}
	}

	/// <summary>
	/// These pass-through getters read the static definition, so GearId must be set first.
	/// </summary>
	public int GearType
	{
		get
		{
			return this.m_gear.GearType;
		}
	}

	public int EquippedSlotId
	{
		get
		{
			return this.m_gear.EquippedSlotId;
		}
	}

	public int CharacterId
	{
		get
		{
			return this.m_gear.CharacterId;
		}
	}

	public int Tier
	{
		get
		{
			return this.m_gear.Tier;
		}
	}

	/// <summary>
	/// CharacterId 0 marks gear any character may use, so only the level and stat requirements are
	/// compared with the selected play character. Otherwise the character id must also match. Each
	/// Required* value is 0 when m_bEquipRequirementIgnored is set.
	/// </summary>
	public bool GetGearEquipable()
	{
		if (this.CharacterId == 0)
		{
			return this.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel && this.RequiredStrength <= Config.instance.SelectedPlayCharacter.Strength && this.RequiredAgility <= Config.instance.SelectedPlayCharacter.Agility && this.RequiredStamina <= Config.instance.SelectedPlayCharacter.Stamina && this.RequiredIntelligence <= Config.instance.SelectedPlayCharacter.Intelligence;
		}
		return this.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId && this.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel && this.RequiredStrength <= Config.instance.SelectedPlayCharacter.Strength && this.RequiredAgility <= Config.instance.SelectedPlayCharacter.Agility && this.RequiredStamina <= Config.instance.SelectedPlayCharacter.Stamina && this.RequiredIntelligence <= Config.instance.SelectedPlayCharacter.Intelligence;
	}

	/// <summary>
	/// Each Required* getter drops to 0 when the ignore flag is set; otherwise it reads the
	/// definition.
	/// </summary>
	public int RequiredStrength
	{
		get
		{
			return (!this.m_bEquipRequirementIgnored) ? this.m_gear.RequiredStrength : 0;
		}
	}

	public int RequiredAgility
	{
		get
		{
			return (!this.m_bEquipRequirementIgnored) ? this.m_gear.RequiredAgility : 0;
		}
	}

	public int RequiredIntelligence
	{
		get
		{
			return (!this.m_bEquipRequirementIgnored) ? this.m_gear.RequiredIntelligence : 0;
		}
	}

	public int RequiredStamina
	{
		get
		{
			return (!this.m_bEquipRequirementIgnored) ? this.m_gear.RequiredStamina : 0;
		}
	}

	/// <summary>
	/// Maps Grade to a hex color used in rich-text markup. Grades 0 and 1 share one color, and any
	/// grade outside 0 to 5 yields an empty string.
	/// </summary>
	public string ItemColor
	{
		get
		{
			string result = string.Empty;
			switch (this.Grade)
			{
			case 0:
			case 1:
				result = "FFFFFF";
				break;
			case 2:
				result = "74E521";
				break;
			case 3:
				result = "10D5FF";
				break;
			case 4:
				result = "FC29FF";
				break;
			case 5:
				result = "FF7200";
				break;
			}
			return result;
		}
	}

	/// <summary>
	/// Grade 0 has no name. Any other grade is looked up in GradeList and needs a matching entry
	/// there.
	/// </summary>
	public string GradeName
	{
		get
		{
			if (this.Grade != 0)
			{
				return Config.instance.GradeList.Find((Grade a) => a.GradeId == this.Grade).Name;
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// Unlike GradeName, this getter does not special-case Grade 0, so GradeList must hold an entry
	/// for the current grade.
	/// </summary>
	public int MaxGearAttrEnchantLevel
	{
		get
		{
			return Config.instance.GradeList.Find((Grade a) => a.GradeId == this.Grade).MaxGearAttrEnchantLevel;
		}
	}

	/// <summary>
	/// The material is looked up through the gear type rather than the gear itself, so all gears of
	/// one type share it.
	/// </summary>
	public int attrEnchantMaterialItemId
	{
		get
		{
			return Config.instance.GearTypeList.Find((GearType a) => a.GearTypeId == this.GearType).AttrEnchantMaterialItemId;
		}
	}

	public bool attrEnchantEnabled
	{
		get
		{
			return this.m_gear.AttrEnchantEnabled;
		}
	}

	public bool RuneEnchantEnabled
	{
		get
		{
			return this.m_gear.RuneEnchantEnabled;
		}
	}

	public string GearTypeName
	{
		get
		{
			return this.m_gear.GearTypeName;
		}
	}

	/// <summary>
	/// Builds a color-tagged "prefix name +level" string and then strips every "+0". For example,
	/// EnchantLevel 0 turns "Sword +0" into "Sword ", while EnchantLevel 3 keeps "Sword +3".
	/// Blessed items get the dictionary text plus a space as the prefix.
	/// </summary>
	public string ItemName
	{
		get
		{
			string arg = "<color=#{0}>{1}{2} +{3}</color>";
			if (this.IsBlessed)
			{
				return string.Format(arg, new object[]
				{
					this.ItemColor,
					Config.instance.Dic["A03_TXT_049"] + " ",
					this.m_gear.Name,
					this.EnchantLevel
				}).Replace("+0", string.Empty);
			}
			return string.Format(arg, new object[]
			{
				this.ItemColor,
				string.Empty,
				this.m_gear.Name,
				this.EnchantLevel
			}).Replace("+0", string.Empty);
		}
	}

	public bool TwoHand
	{
		get
		{
			return this.m_gear.TwoHand;
		}
	}

	public string CharacterName
	{
		get
		{
			return this.m_gear.CharacterName;
		}
	}

	public int RequiredHeroLevel
	{
		get
		{
			return (!this.m_bEquipRequirementIgnored) ? this.m_gear.RequiredHeroLevel : 0;
		}
	}

	/// <summary>
	/// The amount depends on both the gear definition and the current Grade.
	/// </summary>
	public int MagicPowderCount
	{
		get
		{
			return this.m_gear.GetMagicPowderCount(this.Grade);
		}
	}

	/// <summary>
	/// ElementalList must hold ElementalId, since an unmatched id has no fallback.
	/// </summary>
	public string ElementalName
	{
		get
		{
			return Config.instance.ElementalList.Find((Elemental a) => a.ElementalId == this.ElementalId).Name;
		}
	}

	public int NextTierGearId
	{
		get
		{
			return this.m_gear.NextTierGearId;
		}
	}

	/// <summary>
	/// Returns the definition's attribute-enchant rows for the current AttrEnchantLevel.
	/// </summary>
	public List<GearAttrEnchantLevelAttr> GetGearAttrEnchantLevelAttrList()
	{
		return this.m_gear.GetGearAttrEnchantLevelAttrList(this.AttrEnchantLevel);
	}

	/// <summary>
	/// Only creates empty socket and rune lists. GearId is not set here, so m_gear stays null until
	/// a caller assigns it.
	/// </summary>
	public HeroGear()
	{
		this.HeroGearSocketList = new List<HeroGearSocket>();
		this.HeroGearRuneList = new List<HeroGearRune>();
	}

	/// <summary>
	/// Builds an owned gear instance from account data. GearId is assigned before anything that
	/// needs m_gear. The stat setters only store raw values, so their order does not matter.
	/// </summary>
	public HeroGear(PDAccountHeroGearEx heroGearEx)
	{
		this.AccountHeroGearId = heroGearEx.id.ToString();
		this.GearId = heroGearEx.gearId;
		this.Grade = heroGearEx.grade;
		this.Owned = heroGearEx.owned;
		this.Identified = heroGearEx.identified;
		this.EnchantLevel = heroGearEx.enchantLevel;
		this.ElementalId = heroGearEx.elemental;
		this.ElementalLevel = heroGearEx.elementalLevel;
		// SocketCount counts every socket slot, including empty ones, while HeroGearSocketList
		// below keeps only filled ones. Three sockets with one item give SocketCount 3 and a
		// one-entry list.
		this.SocketCount = heroGearEx.sockets.Length;
		this.Strength = heroGearEx.strength;
		this.Agility = heroGearEx.agility;
		this.Stamina = heroGearEx.stamina;
		this.Intelligence = heroGearEx.intelligence;
		this.MaxHp = heroGearEx.maxHP;
		this.MaxMp = heroGearEx.maxMP;
		this.PhysicalOffense = heroGearEx.physicalOffense;
		this.MagicalOffense = heroGearEx.magicalOffense;
		this.PhysicalDefense = heroGearEx.physicalDefense;
		this.MagicalDefense = heroGearEx.magicalDefense;
		this.Accuracy = heroGearEx.accuracy;
		this.Dodge = heroGearEx.dodge;
		this.Critical = heroGearEx.critical;
		this.Block = heroGearEx.block;
		this.AttackSpeed = heroGearEx.attackSpeed;
		this.MoveSpeed = heroGearEx.moveSpeed;
		this.PhysicalOffenseAmp = heroGearEx.physicalOffenseAmp;
		this.MagicalOffenseAmp = heroGearEx.magicalOffenseAmp;
		this.PhysicalDefenseAmp = heroGearEx.physicalDefenseAmp;
		this.MagicalDefenseAmp = heroGearEx.magicalDefenseAmp;
		this.HpAmp = heroGearEx.hpAmp;
		this.OptStrength = heroGearEx.optStrength;
		this.OptAgility = heroGearEx.optAgility;
		this.OptIntelligence = heroGearEx.optIntelligence;
		this.OptStamina = heroGearEx.optStamina;
		this.OptMaxHp = heroGearEx.optMaxHP;
		this.OptMaxMp = heroGearEx.optMaxMP;
		this.OptPhysicalOffense = heroGearEx.optPhysicalOffense;
		this.OptMagicalOffense = heroGearEx.optMagicalOffense;
		this.OptPhysicalDefense = heroGearEx.optPhysicalDefense;
		this.OptMagicalDefense = heroGearEx.optMagicalDefense;
		this.OptAccuracy = heroGearEx.optAccuracy;
		this.OptDodge = heroGearEx.optDodge;
		this.OptCritical = heroGearEx.optCritical;
		this.OptBlock = heroGearEx.optBlock;
		this.OptAttackSpeed = heroGearEx.optAttackSpeed;
		this.OptMoveSpeed = heroGearEx.optMoveSpeed;
		this.OptPhysicalOffenseAmp = heroGearEx.optPhysicalOffenseAmp;
		this.OptMagicalOffenseAmp = heroGearEx.optMagicalOffenseAmp;
		this.OptHpAmp = heroGearEx.optHPAmp;
		this.OptMpAmp = heroGearEx.optMPAmp;
		this.OptHpPerSecond = heroGearEx.optHPPerSecond;
		this.OptMpPerSecond = heroGearEx.optMPPerSecond;
		this.OptHpPerHit = heroGearEx.optHPPerHit;
		this.OptMpPerHit = heroGearEx.optMPPerHit;
		this.OptAddDamage = heroGearEx.optAdditionalDamage;
		this.OptDamageReduction = heroGearEx.optDamageReduction;
		this.OptDamageReflex = heroGearEx.optDamageReflection;
		this.OptAllStat = heroGearEx.optAllStat;
		this.OptPhysicalDefenseAmp = heroGearEx.optPhysicalDefenseAmp;
		this.OptMagicalDefenseAmp = heroGearEx.optMagicalDefenseAmp;
		this.BlessStrength = heroGearEx.blessingStrength;
		this.BlessAgility = heroGearEx.blessingAgility;
		this.BlessIntelligence = heroGearEx.blessingIntelligence;
		this.BlessStamina = heroGearEx.blessingStamina;
		this.BlessCritical = heroGearEx.blessingCritical;
		this.AttrEnchantLevel = heroGearEx.attrEnchantLevel;
		this.HeroGearSocketList = new List<HeroGearSocket>();
		// Sockets with itemId 0 or less are skipped as empty. The packet's socket number is kept,
		// so each item keeps its position despite the gaps.
		for (int i = 0; i < heroGearEx.sockets.Length; i++)
		{
			PDSocket pDSocket = heroGearEx.sockets[i];
			if (pDSocket.itemId > 0)
			{
				this.HeroGearSocketList.Add(new HeroGearSocket(pDSocket.no, pDSocket.itemId));
			}
		}
		this.HeroGearRuneList = new List<HeroGearRune>();
		// Each rune is keyed to this gear by the same stringified id stored in AccountHeroGearId.
		for (int j = 0; j < heroGearEx.runes.Length; j++)
		{
			this.HeroGearRuneList.Add(new HeroGearRune(heroGearEx.id.ToString(), heroGearEx.runes[j].id, heroGearEx.runes[j].value));
		}
	}

	/// <summary>
	/// Builds an instance from a pick-entry record. It sets only the definition, grade and rolled
	/// values, leaving AccountHeroGearId, ownership, the enchant levels and the elemental data at
	/// their defaults. Its socket and rune lists start empty, so the socket and rune sums come out
	/// 0.
	/// </summary>
	public HeroGear(PDPickEntryGear entryGear)
	{
		this.GearId = entryGear.gearId;
		this.Grade = entryGear.grade;
		this.Strength = entryGear.strength;
		this.Agility = entryGear.agility;
		this.Stamina = entryGear.stamina;
		this.Intelligence = entryGear.intelligence;
		this.MaxHp = entryGear.maxHP;
		this.MaxMp = entryGear.maxMP;
		this.PhysicalOffense = entryGear.physicalOffense;
		this.MagicalOffense = entryGear.magicalOffense;
		this.PhysicalDefense = entryGear.physicalDefense;
		this.MagicalDefense = entryGear.magicalDefense;
		this.Accuracy = entryGear.accuracy;
		this.Dodge = entryGear.dodge;
		this.Critical = entryGear.critical;
		this.Block = entryGear.block;
		this.AttackSpeed = entryGear.attackSpeed;
		this.MoveSpeed = entryGear.moveSpeed;
		this.PhysicalOffenseAmp = entryGear.physicalOffenseAmp;
		this.MagicalOffenseAmp = entryGear.magicalOffenseAmp;
		this.PhysicalDefenseAmp = entryGear.physicalDefenseAmp;
		this.MagicalDefenseAmp = entryGear.magicalDefenseAmp;
		this.HpAmp = entryGear.hpAmp;
		this.OptStrength = entryGear.optStrength;
		this.OptAgility = entryGear.optAgility;
		this.OptIntelligence = entryGear.optIntelligence;
		this.OptStamina = entryGear.optStamina;
		this.OptMaxHp = entryGear.optMaxHP;
		this.OptMaxMp = entryGear.optMaxMP;
		this.OptPhysicalOffense = entryGear.optPhysicalOffense;
		this.OptMagicalOffense = entryGear.optMagicalOffense;
		this.OptPhysicalDefense = entryGear.optPhysicalDefense;
		this.OptMagicalDefense = entryGear.optMagicalDefense;
		this.OptAccuracy = entryGear.optAccuracy;
		this.OptDodge = entryGear.optDodge;
		this.OptCritical = entryGear.optCritical;
		this.OptBlock = entryGear.optBlock;
		this.OptAttackSpeed = entryGear.optAttackSpeed;
		this.OptMoveSpeed = entryGear.optMoveSpeed;
		this.OptPhysicalOffenseAmp = entryGear.optPhysicalOffenseAmp;
		this.OptMagicalOffenseAmp = entryGear.optMagicalOffenseAmp;
		this.OptHpAmp = entryGear.optHPAmp;
		this.OptMpAmp = entryGear.optMPAmp;
		this.OptHpPerSecond = entryGear.optHPPerSecond;
		this.OptMpPerSecond = entryGear.optMPPerSecond;
		this.OptHpPerHit = entryGear.optHPPerHit;
		this.OptMpPerHit = entryGear.optMPPerHit;
		this.OptAddDamage = entryGear.optAdditionalDamage;
		this.OptDamageReduction = entryGear.optDamageReduction;
		this.OptDamageReflex = entryGear.optDamageReflection;
		this.OptAllStat = entryGear.optAllStat;
		this.OptPhysicalDefenseAmp = entryGear.optPhysicalDefenseAmp;
		this.OptMagicalDefenseAmp = entryGear.optMagicalDefenseAmp;
		this.BlessStrength = entryGear.blessingStrength;
		this.BlessAgility = entryGear.blessingAgility;
		this.BlessIntelligence = entryGear.blessingIntelligence;
		this.BlessStamina = entryGear.blessingStamina;
		this.BlessCritical = entryGear.blessingCritical;
		this.HeroGearSocketList = new List<HeroGearSocket>();
		this.HeroGearRuneList = new List<HeroGearRune>();
	}

	/// <summary>
	/// Sums the value of every socketed item whose attribute id matches and skips sockets with
	/// other attributes. An empty list yields 0, and two items each adding 5 to attribute 7 give
	/// 10.
	/// </summary>
	private int GetSocketAttrValue(int nAttrId)
	{
		int nValue = 0;
		this.HeroGearSocketList.ForEach(delegate (HeroGearSocket a)
		{
			if (a.Item.RuAttrId == nAttrId)
			{
				nValue += a.Item.RuAttrValue;
			}
		});
		return nValue;
	}

	/// <summary>
	/// Converts the attribute table's integer factor from ten-thousandths, so 2500 becomes 0.25.
	/// Config must hold the attribute id.
	/// </summary>
	private float GetAttrWeightingFactor(int nAttrId)
	{
		return (float)Config.instance.AttrList.Find((Attr a) => a.AttrId == nAttrId).WeightingFactor / 10000f;
	}

	/// <summary>
	/// Scans the table for the row matching this gear, the attribute and the current EnchantLevel.
	/// The first match wins, and no match gives 0.
	/// </summary>
	public float GetEnchantLevelAttrValue(int nAttrId)
	{
		for (int i = 0; i < Config.instance.GearEnchantLevelAttrList.Count; i++)
		{
			GearEnchantLevelAttr gearEnchantLevelAttr = Config.instance.GearEnchantLevelAttrList[i];
			if (gearEnchantLevelAttr.GearId == this.m_nGearId && gearEnchantLevelAttr.AttrId == nAttrId && gearEnchantLevelAttr.EnchantLevel == this.EnchantLevel)
			{
				return gearEnchantLevelAttr.Value;
			}
		}
		return 0f;
	}

	/// <summary>
	/// Does the same lookup for any enchant level. GetBattlePoint uses it to price a level other
	/// than the current one.
	/// </summary>
	public float GetEnchantLevelAttrValue(int nAttrId, int nEnchLvl)
	{
		GearEnchantLevelAttr gearEnchantLevelAttr = Config.instance.GearEnchantLevelAttrList.Find((GearEnchantLevelAttr a) => a.GearId == this.m_nGearId && a.AttrId == nAttrId && a.EnchantLevel == nEnchLvl);
		if (gearEnchantLevelAttr == null)
		{
			return 0f;
		}
		return gearEnchantLevelAttr.Value;
	}

	/// <summary>
	/// Reads the per-hero multiplier that the Total getters apply to a primary stat. Gear with
	/// CharacterId 0 falls back to the row for hero id 1, so it is weighted with hero 1's factors.
	/// A row for the hero and attribute is expected to exist.
	/// </summary>
	public int GetStatWeightingFactor(int nAttrId)
	{
		int heroId = this.m_gear.CharacterId;
		if (heroId == 0)
		{
			heroId = 1;
		}
		return Config.instance.StatWeightingFactorList.Find((StatWeightingFactor a) => a.HeroId == heroId && a.AttrId == nAttrId).Value;
	}

	/// <summary>
	/// Returns 0 when GearElementalLevelList has no row for the level. The row does not depend on
	/// this gear.
	/// </summary>
	public int GetElementLevelValue(int nElemtLvl)
	{
		GearElementalLevel gearElementalLevel = Config.instance.GearElementalLevelList.Find((GearElementalLevel a) => a.ElementalLevel == nElemtLvl);
		if (gearElementalLevel == null)
		{
			return 0;
		}
		return gearElementalLevel.Value;
	}

	/// <summary>
	/// Prices the gear at other enchant and attribute-enchant levels. For each attribute it takes
	/// the current total, subtracts the current-level bonuses, adds the bonuses at nEnchLvl and
	/// nAttrEnchLvl, then weights the result as BattlePoint does. Example: TotalPhysicalOffense 300
	/// with a current enchant value of 20 and a target value of 35, attribute enchant unchanged,
	/// gives 315 before amp and weighting. Terms are summed as floats and floored once, so the
	/// result can differ by rounding from BattlePoint even at the current levels.
	/// </summary>
	public int GetBattlePoint(int nEnchLvl, int nAttrEnchLvl)
	{
		float num = 0f;
		num += (this.TotalMaxHp - this.GetEnchantLevelAttrValue(5) + this.GetEnchantLevelAttrValue(5, nEnchLvl) - this.GetGearAttrEnchantLevelAttr(Attribute.MaxHp) + this.GetGearAttrEnchantLevelAttr(Attribute.MaxHp, nAttrEnchLvl)) * (1f + this.TotalHpAmp) * this.GetAttrWeightingFactor(5);
		num += (this.TotalPhysicalOffense - this.GetEnchantLevelAttrValue(7) + this.GetEnchantLevelAttrValue(7, nEnchLvl) - this.GetGearAttrEnchantLevelAttr(Attribute.PhysicalOffense) + this.GetGearAttrEnchantLevelAttr(Attribute.PhysicalOffense, nAttrEnchLvl)) * (1f + this.TotalPhysicalOffenseAmp) * this.GetAttrWeightingFactor(7);
		num += (this.TotalMagicalOffense - this.GetEnchantLevelAttrValue(8) + this.GetEnchantLevelAttrValue(8, nEnchLvl) - this.GetGearAttrEnchantLevelAttr(Attribute.MagicalOffense) + this.GetGearAttrEnchantLevelAttr(Attribute.MagicalOffense, nAttrEnchLvl)) * (1f + this.TotalMagicalOffenseAmp) * this.GetAttrWeightingFactor(8);
		num += (this.TotalPhysicalDefense - this.GetEnchantLevelAttrValue(9) + this.GetEnchantLevelAttrValue(9, nEnchLvl) - this.GetGearAttrEnchantLevelAttr(Attribute.PhysicalDefense) + this.GetGearAttrEnchantLevelAttr(Attribute.PhysicalDefense, nAttrEnchLvl)) * this.GetAttrWeightingFactor(9);
		num += (this.TotalMagicalDefense - this.GetEnchantLevelAttrValue(10) + this.GetEnchantLevelAttrValue(10, nEnchLvl) - this.GetGearAttrEnchantLevelAttr(Attribute.MagicalDefense) + this.GetGearAttrEnchantLevelAttr(Attribute.MagicalDefense, nAttrEnchLvl)) * this.GetAttrWeightingFactor(10);
		num += (this.TotalAccuracy - this.GetEnchantLevelAttrValue(11) + this.GetEnchantLevelAttrValue(11, nEnchLvl) - this.GetGearAttrEnchantLevelAttr(Attribute.Accuracy) + this.GetGearAttrEnchantLevelAttr(Attribute.Accuracy, nAttrEnchLvl)) * this.GetAttrWeightingFactor(11);
		num += (this.TotalDodge - this.GetEnchantLevelAttrValue(12) + this.GetEnchantLevelAttrValue(12, nEnchLvl) - this.GetGearAttrEnchantLevelAttr(Attribute.Dodge) + this.GetGearAttrEnchantLevelAttr(Attribute.Dodge, nAttrEnchLvl)) * this.GetAttrWeightingFactor(12);
		// Critical and the option-based terms below swap only the enchant-level value, with no
		// attribute-enchant term.
		num += (this.TotalCritical - this.GetEnchantLevelAttrValue(13) + this.GetEnchantLevelAttrValue(13, nEnchLvl)) * this.GetAttrWeightingFactor(13);
		num += (this.TotalBlock - this.GetEnchantLevelAttrValue(14) + this.GetEnchantLevelAttrValue(14, nEnchLvl) - this.GetGearAttrEnchantLevelAttr(Attribute.Block) + this.GetGearAttrEnchantLevelAttr(Attribute.Block, nAttrEnchLvl)) * this.GetAttrWeightingFactor(14);
		num += ((float)this.TotalHpPerHit - this.GetEnchantLevelAttrValue(23) + this.GetEnchantLevelAttrValue(23, nEnchLvl)) * this.GetAttrWeightingFactor(23);
		num += ((float)this.TotalAddDamage - this.GetEnchantLevelAttrValue(25) + this.GetEnchantLevelAttrValue(25, nEnchLvl)) * this.GetAttrWeightingFactor(25);
		num += ((float)this.TotalDamageReduction - this.GetEnchantLevelAttrValue(26) + this.GetEnchantLevelAttrValue(26, nEnchLvl)) * this.GetAttrWeightingFactor(26);
		num += ((float)this.TotalOptDamageReflex - this.GetEnchantLevelAttrValue(27) + this.GetEnchantLevelAttrValue(27, nEnchLvl)) * this.GetAttrWeightingFactor(27);
		return Mathf.FloorToInt(num);
	}

	/// <summary>
	/// This helper and the two after it pass the current Grade to the definition.
	/// </summary>
	public int GetSkillDegreeStep()
	{
		return this.m_gear.GetSkillDegreeStep(this.Grade, this.SkillDegree);
	}

	public GearGrade GetGearGrade()
	{
		return this.m_gear.GetGearGrade(this.Grade);
	}

	public GearSkillDegreeStep GetGearSkillDegreeStepByStep(int nStep)
	{
		return this.m_gear.GetGearSkillDegreeStepByStep(this.Grade, nStep);
	}

	/// <summary>
	/// Level 0 returns 0 at once without searching. Otherwise it uses the first row on the
	/// definition that matches the attribute and the current AttrEnchantLevel, or 0 if none does.
	/// </summary>
	public float GetGearAttrEnchantLevelAttr(Attribute attr)
	{
		if (this.AttrEnchantLevel == 0)
		{
			return 0f;
		}
		GearAttrEnchantLevelAttr gearAttrEnchantLevelAttr = this.m_gear.GearAttrEnchantLevelAttrList.Find((GearAttrEnchantLevelAttr a) => a.AttrId == (int)attr && a.AttrEnchantLevel == this.AttrEnchantLevel);
		if (gearAttrEnchantLevelAttr != null)
		{
			return gearAttrEnchantLevelAttr.Value;
		}
		return 0f;
	}

	/// <summary>
	/// Explicit-level variant used by GetBattlePoint. Level 0 likewise returns 0.
	/// </summary>
	public float GetGearAttrEnchantLevelAttr(Attribute attr, int nAttrEnchLvl)
	{
		if (nAttrEnchLvl == 0)
		{
			return 0f;
		}
		GearAttrEnchantLevelAttr gearAttrEnchantLevelAttr = this.m_gear.GearAttrEnchantLevelAttrList.Find((GearAttrEnchantLevelAttr a) => a.AttrId == (int)attr && a.AttrEnchantLevel == nAttrEnchLvl);
		if (gearAttrEnchantLevelAttr != null)
		{
			return gearAttrEnchantLevelAttr.Value;
		}
		return 0f;
	}

	/// <summary>
	/// Only the first rune with a matching attribute id counts, so a second rune on the same
	/// attribute is ignored. No matching rune gives 0.
	/// </summary>
	public float GetRuneEnchantValue(Attribute attr)
	{
		HeroGearRune heroGearRune = this.HeroGearRuneList.Find((HeroGearRune a) => a.AttrId == (int)attr);
		if (heroGearRune != null)
		{
			return heroGearRune.Value;
		}
		return 0f;
	}
}
