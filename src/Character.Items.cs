using System.Collections.Generic;

/// <summary>
/// The hero's items: gear, inventory, warehouse, gacha warehouse, pets, beads and skills.
/// </summary>
public partial class Character
{
	#region Gear and inventory

	public List<EquippedHeroGear> EquippedHeroGearList { get; set; } = new List<EquippedHeroGear>();
	public List<InventorySlot> InventoryList { get; set; } = new List<InventorySlot>();
	public int InventorySlotCount { get; set; }
	public int InventoryExtendLoginDuration { get; set; }
	public List<InventorySlot> WarehouseList { get; set; } = new List<InventorySlot>();
	public int WarehouseSlotCount { get; set; }
	public int WarehouseExtendLoginDuration { get; set; }
	public List<InventorySlot> PickProductList { get; set; } = new List<InventorySlot>();

	/// <summary>
	/// Time.realtimeSinceStartup when the inventory and warehouse login durations were taken.
	/// </summary>
	public float RealtimeSinceStartup { get; set; }
	public float WarehouseRealtimeSinceStartup { get; set; }

	public HeroGear GetEquippedHeroGear(int nSlotId)
	{
		EquippedHeroGear equippedHeroGear = EquippedHeroGearList.Find(a => a.SlotId == nSlotId);
		return equippedHeroGear == null ? null : equippedHeroGear.HeroGear;
	}

	public HeroGear GetEquippedHeroGear(string sAccountHeroGearId)
	{
		EquippedHeroGear equippedHeroGear = EquippedHeroGearList.Find(a => a.HeroGear.AccountHeroGearId == sAccountHeroGearId);
		return equippedHeroGear == null ? null : equippedHeroGear.HeroGear;
	}

	public HeroGear GetInventoryHeroGear(string sAccountHeroGearId)
	{
		return FindHeroGear(InventoryList, sAccountHeroGearId);
	}

	public HeroGear GetWarehouseHeroGear(string sAccountHeroGearId)
	{
		return FindHeroGear(WarehouseList, sAccountHeroGearId);
	}

	private static HeroGear FindHeroGear(List<InventorySlot> slots, string sAccountHeroGearId)
	{
		foreach (InventorySlot slot in slots)
		{
			HeroGear heroGear = slot.SlotItem as HeroGear;
			if (heroGear != null && heroGear.AccountHeroGearId == sAccountHeroGearId)
				return heroGear;
		}

		return null;
	}

	public InventorySlot GetInventorySlot(int nSlotNo)
	{
		return InventoryList.Find(a => a.SlotNo == nSlotNo);
	}

	/// <summary>
	/// How many of the item the inventory holds, over all its slots.
	/// </summary>
	public int GetInventoryItemCount(int nItemId)
	{
		int nCount = 0;
		foreach (InventorySlot slot in InventoryList)
		{
			HeroItem heroItem = slot.SlotItem as HeroItem;
			if (heroItem != null && heroItem.ItemId == nItemId)
				nCount += slot.Count;
		}

		return nCount;
	}

	public int GetItemCount(int nItemId)
	{
		return GetInventoryItemCount(nItemId);
	}

	/// <summary>
	/// With bInventoryOnly, how many of the item the inventory alone holds.
	/// </summary>
	public int GetItemCount(int nItemId, bool bInventoryOnly)
	{
		return bInventoryOnly ? GetInventoryItemCount(nItemId) : GetItemCount(nItemId);
	}

	/// <summary>
	/// Whether the hero may wear the gear: gear of its hero or of every hero, and the level and
	/// base stats the gear asks for.
	/// </summary>
	public bool IsWearable(HeroGear heroGear)
	{
		return (heroGear.CharacterId == 0 || heroGear.CharacterId == CharacterId)
			&& heroGear.RequiredHeroLevel <= TotalLevel
			&& heroGear.RequiredStrength <= Strength
			&& heroGear.RequiredAgility <= Agility
			&& heroGear.RequiredStamina <= Stamina
			&& heroGear.RequiredIntelligence <= Intelligence;
	}

	#endregion

	#region Pets and beads

	public List<PetInventorySlot> PetInventorySlotList { get; set; } = new List<PetInventorySlot>();
	public List<EquippedPet> EquippedPetList { get; set; } = new List<EquippedPet>();
	public List<PetInventorySlot> PickPetWarehouseSlotList { get; set; } = new List<PetInventorySlot>();
	public int PetEquipSlotCount { get; set; }
	public string ActivatedAccountHeroPetId { get; set; }

	/// <summary>
	/// The equipped pet that takes part in play, or null.
	/// </summary>
	public HeroPet HeroPet
	{
		get
		{
			EquippedPet equippedPet = EquippedPetList.Find(a => a.HeroPet != null && a.HeroPet.AccountHeroPetId == ActivatedAccountHeroPetId);
			return equippedPet == null ? null : equippedPet.HeroPet;
		}
	}

	/// <summary>
	/// What the equipped pets add to an attribute: with 0 their level values and options, with 1
	/// their level values only, with 2 their options only.
	/// </summary>
	public float GetPetBuff(Attribute attr, int nValueKind)
	{
		float fValue = 0f;
		foreach (EquippedPet equippedPet in EquippedPetList)
		{
			HeroPet heroPet = equippedPet.HeroPet;
			if (heroPet == null)
				continue;

			if (nValueKind != 2)
				fValue += GetPetLevelValue(heroPet, attr);
			if (nValueKind != 1)
				fValue += GetPetOptionValue(heroPet, attr);
		}

		return fValue;
	}

	private static float GetPetLevelValue(HeroPet heroPet, Attribute attr)
	{
		switch (attr)
		{
			case Attribute.PhysicalOffense: return heroPet.PhysicalOffense;
			case Attribute.MagicalOffense: return heroPet.MagicalOffense;
			case Attribute.PhysicalDefense: return heroPet.PhysicalDefense;
			case Attribute.MagicalDefense: return heroPet.MagicalDefense;
			case Attribute.Accuracy: return heroPet.Accuracy;
			case Attribute.MaxHp: return heroPet.MaxHp;
			case Attribute.MoveSpeed: return heroPet.MoveSpeed;
			case Attribute.Dodge: return heroPet.Dodge;
			case Attribute.AddDamage: return heroPet.AddDamage;
			case Attribute.HpPerHit: return heroPet.HpPerHit;
			case Attribute.HpAmp: return heroPet.HpAmp;
			default: return 0f;
		}
	}

	private static float GetPetOptionValue(HeroPet heroPet, Attribute attr)
	{
		switch (attr)
		{
			case Attribute.Dodge: return heroPet.OptDodge;
			case Attribute.DamageReflex: return heroPet.OptDamageReflex;
			case Attribute.Critical: return heroPet.OptCritical;
			case Attribute.HpAmp: return heroPet.OptHpAmp;
			case Attribute.HpPerHit: return heroPet.OptHpPerHit;
			case Attribute.AddDamage: return heroPet.OptAddDamage;
			case Attribute.DamageReduction: return heroPet.OptDamageReduction;
			case Attribute.MaxHp: return heroPet.OptMaxHp;
			case Attribute.Accuracy: return heroPet.OptAccuracy;
			case Attribute.PhysicalOffenseAmp: return heroPet.OptPhysicalOffenseAmp;
			case Attribute.MagicalOffenseAmp: return heroPet.OptMagicalOffenseAmp;
			case Attribute.PhysicalDefenseAmp: return heroPet.OptPhysicalDefenseAmp;
			case Attribute.MagicalDefenseAmp: return heroPet.OptMagicalDefenseAmp;
			default: return 0f;
		}
	}

	public List<BeadInventorySlot> BeadInventoryList { get; set; } = new List<BeadInventorySlot>();
	public List<BeadSocket> BeadSocketList { get; set; } = new List<BeadSocket>();
	public int BeadSocketCount { get; set; }
	public int BeadMakeStepId { get; set; }

	#endregion

	#region Skills

	public List<AccountHeroSkill> AccountHeroSkillList { get; set; } = new List<AccountHeroSkill>();

	public AccountHeroSkill GetAccountHeroSkillBySlotId(int nSlotId)
	{
		return AccountHeroSkillList.Find(a => a.SlotId == nSlotId);
	}

	public int GetSkillIndex(AccountHeroSkill accountHeroSkill)
	{
		return AccountHeroSkillList.IndexOf(accountHeroSkill);
	}

	/// <summary>
	/// The skill slots in use: one per skill the hero's level has opened, four at most.
	/// </summary>
	public int GetSkillSlotCount()
	{
		int nCount = AccountHeroSkillList.FindAll(a => a.RequiredHeroLevel <= TotalLevel).Count;
		return nCount < 4 ? nCount : 4;
	}

	#endregion
}
