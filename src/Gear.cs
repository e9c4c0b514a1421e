using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A gear of the game data: its type, hero, tier, requirements, grades and model.
/// </summary>
public class Gear
{
	public Gear(int nGearId, string sName, string sNameKey, string sDescription, string sDescriptionKey, int nGearType, int nCharacterId, int nTier, int nRequiredHeroLevel, bool bTwoHand, int nAttackMotionCount, float fAttackRange, int nMinSocketCount, int nMaxSocketCount, int nNextTierGearId, int nRequiredStrength, int nRequiredAgility, int nRequiredIntelligence, int nRequiredStamina)
	{
		GearId = nGearId;
		Name = Config.instance.Dic[sNameKey];
		Description = Config.instance.Dic[sDescriptionKey];
		GearType = nGearType;
		CharacterId = nCharacterId;
		Tier = nTier;
		RequiredHeroLevel = nRequiredHeroLevel;
		TwoHand = bTwoHand;
		AttackRange = fAttackRange;
		MaxSocketCount = nMaxSocketCount;
		NextTierGearId = nNextTierGearId;
		RequiredStrength = nRequiredStrength;
		RequiredAgility = nRequiredAgility;
		RequiredIntelligence = nRequiredIntelligence;
		RequiredStamina = nRequiredStamina;
		GearGradeList = new List<GearGrade>();
		GearGradeDisassembleResultList = new List<GearGradeDisassembleResult>();
		GearAttrEnchantLevelAttrList = new List<GearAttrEnchantLevelAttr>();
	}

	public int GearId { get; private set; }
	public string Name { get; private set; }
	public string Description { get; private set; }
	public int GearType { get; private set; }
	public int CharacterId { get; private set; }
	public int Tier { get; private set; }
	public int RequiredHeroLevel { get; private set; }
	public bool TwoHand { get; private set; }
	public float AttackRange { get; private set; }
	public int MaxSocketCount { get; private set; }
	public int NextTierGearId { get; private set; }
	public int RequiredStrength { get; private set; }
	public int RequiredAgility { get; private set; }
	public int RequiredIntelligence { get; private set; }
	public int RequiredStamina { get; private set; }
	public List<GearGrade> GearGradeList { get; private set; }
	public List<GearGradeDisassembleResult> GearGradeDisassembleResultList { get; private set; }
	public List<GearAttrEnchantLevelAttr> GearAttrEnchantLevelAttrList { get; private set; }
	public GameObject GearObject { get; private set; }

	/// <summary>
	/// Inventory item types of gear.
	/// </summary>
	public enum GearEnum
	{
		GEAR = 1,
	}

	private GearType Type { get { return Config.instance.GearTypeList.Find(a => a.GearTypeId == GearType); } }

	/// <summary>
	/// The equipment slot gear of this type goes in: its type's category.
	/// </summary>
	public int EquippedSlotId { get { return Type.Category; } }
	public string GearTypeName { get { return Type.Name; } }
	public bool AttrEnchantEnabled { get { return Type.AttrEnchantEnabled && Config.instance.GearTierList.Find(a => a.Tier == Tier).AttrEnchantEnabled; } }
	public bool RuneEnchantEnabled { get { return Type.RuneEnchantEnabled; } }

	/// <summary>
	/// The name of the hero the gear is for; empty for gear of every hero.
	/// </summary>
	public string CharacterName
	{
		get
		{
			DefaultCharacter defaultCharacter = Config.instance.DefaultCharacterList.Find(a => a.CharacterId == CharacterId);
			return defaultCharacter == null ? string.Empty : defaultCharacter.Name;
		}
	}

	/// <summary>
	/// Loads the gear's model from its hero's equipment bundle.
	/// </summary>
	public void LoadGearObject()
	{
		GearObject = Config.instance.LoadBundleAsset<GameObject>("equip_" + CharacterId, GearId.ToString("0000"));
	}

	public GearGrade GetGearGrade(int nGrade)
	{
		return GearGradeList.Find(a => a.Grade == nGrade);
	}

	public GearSkillDegreeStep GetGearSkillDegreeStepByStep(int nGrade, int nStep)
	{
		GearGrade gearGrade = GetGearGrade(nGrade);
		return gearGrade == null ? null : gearGrade.GearSkillDegreeStepList.Find(a => a.Step == nStep);
	}

	/// <summary>
	/// The highest skill degree step the skill degree reaches at that grade; 0 for none.
	/// </summary>
	public int GetSkillDegreeStep(int nGrade, int nSkillDegree)
	{
		GearGrade gearGrade = GetGearGrade(nGrade);
		int nStep = 0;
		if (gearGrade != null)
		{
			foreach (GearSkillDegreeStep step in gearGrade.GearSkillDegreeStepList)
			{
				if (step.RequiredSkillDegree <= nSkillDegree && step.Step > nStep)
					nStep = step.Step;
			}
		}

		return nStep;
	}

	/// <summary>
	/// What the skill degree multiplies the offenses by; 1 below the first step.
	/// </summary>
	public float GetOffenseFactor(int nGrade, int nSkillDegree)
	{
		GearSkillDegreeStep step = GetGearSkillDegreeStepByStep(nGrade, GetSkillDegreeStep(nGrade, nSkillDegree));
		return step == null ? 1f : step.OffenseFactor;
	}

	public int GetMagicPowderCount(int nGrade)
	{
		GearGradeDisassembleResult result = GearGradeDisassembleResultList.Find(a => a.Grade == nGrade);
		return result == null ? 0 : result.MagicPowder;
	}

	public List<GearAttrEnchantLevelAttr> GetGearAttrEnchantLevelAttrList(int nAttrEnchantLevel)
	{
		return GearAttrEnchantLevelAttrList.FindAll(a => a.AttrEnchantLevel == nAttrEnchantLevel);
	}
}
