/*
 * Combines one pet's account data with its config stats to give totals and a battle power figure.
 * Base stats come from the PetLevel row for the pet's Level, found through its PetId in
 * Config.instance.PetList. The Opt values are per-pet bonuses: some are added to the base stats
 * and some act as amplifiers, where 10000 means +100%. Three constructors fill the pet from
 * explicit values, from a packet or from a PetInstance, and the setters finish any fields a
 * constructor left at defaults.
 */
using UnityEngine;
using ClientCommon.PacketData;

public class HeroPet
{
	#region Properties

	public int AccountHeroId { get; private set; }

	public string AccountHeroPetId { get; private set; }

	public int PetId { get; private set; }

	public int Level { get; private set; }

	public bool Owned { get; set; }

	public int OptDodge { get; private set; }

	public int OptDamageReflex { get; private set; }

	public int OptCritical { get; private set; }

	public int OptHpAmp { get; private set; }

	public int OptHpPerHit { get; private set; }

	public int OptAddDamage { get; private set; }

	public int OptDamageReduction { get; private set; }

	public int OptMaxHp { get; private set; }

	public int OptAccuracy { get; private set; }

	public int OptPhysicalOffenseAmp { get; private set; }

	public int OptMagicalOffenseAmp { get; private set; }

	public int OptPhysicalDefenseAmp { get; private set; }

	public int OptMagicalDefenseAmp { get; private set; }

	/// <summary>
	/// Every base stat getter re-runs both the Pet and PetLevel lookups. Each read therefore costs
	/// two linear searches and needs PetId and Level to match config rows.
	/// </summary>
	public int PhysicalOffense
	{
		get { return PetLevel.PhysicalOffense; }
	}

	public int MagicalOffense
	{
		get { return PetLevel.MagicalOffense; }
	}

	public int PhysicalDefense
	{
		get { return PetLevel.PhysicalDefense; }
	}

	public int MagicalDefense
	{
		get { return PetLevel.MagicalDefense; }
	}

	public int Accuracy
	{
		get { return PetLevel.Accuracy; }
	}

	public int MaxHp
	{
		get { return PetLevel.MaxHp; }
	}

	public float MoveSpeed
	{
		get { return PetLevel.MoveSpeed; }
	}

	public int Dodge
	{
		get { return PetLevel.Dodge; }
	}

	public int AddDamage
	{
		get { return PetLevel.AddDamage; }
	}

	public int HpPerHit
	{
		get { return PetLevel.HpPerHit; }
	}

	public int HpAmp
	{
		get { return PetLevel.HpAmp; }
	}

	public Pet Pet
	{
		get 
		{ 
			return Config.instance.PetList.Find(delegate(Pet p) { return p.PetId == PetId; });
		}
	}

	/// <summary>
	/// Finds the row of Pet.PetLevelList whose Level equals this pet's Level. It goes through Pet,
	/// so PetId must already be set.
	/// </summary>
	public PetLevel PetLevel
	{
		get 
		{ 
			return Pet.PetLevelList.Find(delegate(PetLevel l) { return l.Level == Level; });
		}
	}

	/// <summary>
	/// The Total properties add the Opt bonus to the level's base value; for example, MaxHp 800
	/// with OptMaxHp 200 gives 1000.
	/// </summary>
	public int TotalMaxHp
	{
		get { return MaxHp + OptMaxHp; }
	}

	/// <summary>
	/// Returned as float so that BattlePower's division by 10000 keeps its fraction: 2500 / 10000
	/// gives 0.25 rather than 0.
	/// </summary>
	public float TotalHpAmp
	{
		get { return HpAmp + OptHpAmp; }
	}

	public int TotalAccuracy
	{
		get { return Accuracy + OptAccuracy; }
	}

	public int TotalDodge
	{
		get { return Dodge + OptDodge; }
	}

	public int TotalHpPerHit
	{
		get { return HpPerHit + OptHpPerHit; }
	}

	public int TotalAddDamage
	{
		get { return AddDamage + OptAddDamage; }
	}

	/// <summary>
	/// Each of the eleven terms is multiplied by its attribute's weighting factor and floored on
	/// its own before the terms are summed. Amplifiers scale their stat by 1 + amp/10000. With
	/// TotalMaxHp 1000, TotalHpAmp 2500 and a MaxHp WeightingFactor of 20000, the first term is
	/// floor(1000 x 1.25 x 2.0) = 2500. Offense and defense take the base stat scaled by the Opt
	/// amplifier alone, while damage reduction and reflect use only the Opt values.
	/// </summary>
	public int BattlePower
	{
		get 
		{ 
			return 
				(int)Mathf.Floor(TotalMaxHp * (1+ TotalHpAmp/10000) * GetAttrWeightingFactor((int)Attribute.MaxHp))
				+ (int)Mathf.Floor(TotalAccuracy * GetAttrWeightingFactor((int)Attribute.Accuracy))
				+ (int)Mathf.Floor(TotalDodge * GetAttrWeightingFactor((int)Attribute.Dodge))
				+ (int)Mathf.Floor(MagicalOffense * (1 + OptMagicalOffenseAmp/10000f) * GetAttrWeightingFactor((int)Attribute.MagicalOffense))
				+ (int)Mathf.Floor(PhysicalOffense * (1 + OptPhysicalOffenseAmp/10000f) * GetAttrWeightingFactor((int)Attribute.PhysicalOffense))
				+ (int)Mathf.Floor(PhysicalDefense * (1 + OptPhysicalDefenseAmp/10000f) * GetAttrWeightingFactor((int)Attribute.PhysicalDefense))
				+ (int)Mathf.Floor(MagicalDefense * (1 + OptMagicalDefenseAmp/10000f) * GetAttrWeightingFactor((int)Attribute.MagicalDefense))
				+ (int)Mathf.Floor(TotalHpPerHit * GetAttrWeightingFactor((int)Attribute.HpPerHit))
				+ (int)Mathf.Floor(TotalAddDamage * GetAttrWeightingFactor((int)Attribute.AddDamage))
				+ (int)Mathf.Floor(OptDamageReduction * GetAttrWeightingFactor((int)Attribute.DamageReduction))
				+ (int)Mathf.Floor(OptDamageReflex * GetAttrWeightingFactor((int)Attribute.DamageReflex))
				;
		}
	}

	#endregion

	#region Constructors

	public HeroPet(int nAccountHeroId, string sAccountHeroPetId, int nPetId, int nLevel, bool bOwned,
		int nOptDodge, int nOptDamageReflex, int nOptHpAmp, int nOptHpPerHit, int nOptAddDamage,
		int nOptDamageReduction, int nOptMaxHp, int nOptAccuracy,
		int nOptPhysicalOffenseAmp, int nOptMagicalOffenseAmp, 
		int nOptPhysicalDefenseAmp, int nOptMagicalDefenseAmp)
	{
		AccountHeroId = nAccountHeroId;
		AccountHeroPetId = sAccountHeroPetId;
		PetId = nPetId;
		Level = nLevel;
		Owned = bOwned;
		OptDodge = nOptDodge;
		OptDamageReflex = nOptDamageReflex;
		OptHpAmp = nOptHpAmp;
		OptHpPerHit = nOptHpPerHit;
		OptAddDamage = nOptAddDamage;
		OptDamageReduction = nOptDamageReduction;
		OptMaxHp = nOptMaxHp;
		OptAccuracy = nOptAccuracy;
		OptPhysicalOffenseAmp = nOptPhysicalOffenseAmp;
		OptMagicalOffenseAmp = nOptMagicalOffenseAmp;
		OptPhysicalDefenseAmp = nOptPhysicalDefenseAmp;
		OptMagicalDefenseAmp = nOptMagicalDefenseAmp;
	}

	/// <summary>
	/// Copies a packet's pet data. AccountHeroId is not read from the packet and stays 0 until
	/// SetAccountHeroId is called, and accountHeroPetId is stored in its string form.
	/// </summary>
	public HeroPet(PDAccountHeroPetEx petEx)
	{
		AccountHeroPetId = petEx.accountHeroPetId.ToString();
		PetId = petEx.petId;
		Level = petEx.level;
		Owned = petEx.owned;
		OptDodge = petEx.optDodge;
		OptDamageReflex = petEx.optDamageReflection;
		OptHpAmp = petEx.optHPAmp;
		OptHpPerHit = petEx.optHpPerHit;
		OptAddDamage = petEx.optAddDamage;
		OptDamageReduction = petEx.optDamageReduction;
		OptMaxHp = petEx.optMaxHP;
		OptAccuracy = petEx.optAccuracy;
		OptPhysicalOffenseAmp = petEx.optPhysicalOffenseAmp;
		OptMagicalOffenseAmp = petEx.optMagicalOffenseAmp;
		OptPhysicalDefenseAmp = petEx.optPhysicalDefenseAmp;
		OptMagicalDefenseAmp = petEx.optMagicalDefenseAmp;
	}

	/// <summary>
	/// Builds a pet from a PetInstance with no account or pet id. PetId stays 0 until SetPetId is
	/// called, and Pet, PetLevel and every base stat read depend on it.
	/// </summary>
	public HeroPet(PetInstance instancePet)
	{
		AccountHeroId = 0;
		AccountHeroPetId = string.Empty;
		PetId = 0;
		Level = instancePet.Level;
		Owned = false;

		// Each attribute entry sets the Opt field for its AttrId, cast to int. Ids without a case
		// are ignored, and a repeated id overwrites the earlier value.
		for(int i = 0; i < instancePet.PetInstanceAttrList.Count; ++i) {
			switch (instancePet.PetInstanceAttrList[i].AttrId) {
				case (int)Attribute.Dodge:
					OptDodge = (int)instancePet.PetInstanceAttrList[i].Value;
					break;
				case (int)Attribute.Critical:
					OptCritical = (int)instancePet.PetInstanceAttrList[i].Value;
					break;
				case (int)Attribute.DamageReflex:
					OptDamageReflex = (int)instancePet.PetInstanceAttrList[i].Value;
					break;
				case (int)Attribute.HpAmp:
					OptHpAmp = (int)instancePet.PetInstanceAttrList[i].Value;
					break;
				case (int)Attribute.HpPerHit:
					OptHpPerHit = (int)instancePet.PetInstanceAttrList[i].Value;
					break;
				case (int)Attribute.AddDamage:
					OptAddDamage = (int)instancePet.PetInstanceAttrList[i].Value;
					break;
				case (int)Attribute.DamageReduction:
					OptDamageReduction = (int)instancePet.PetInstanceAttrList[i].Value;
					break;
				case (int)Attribute.MaxHp:
					OptMaxHp = (int)instancePet.PetInstanceAttrList[i].Value;
					break;
				case (int)Attribute.Accuracy:
					OptAccuracy = (int)instancePet.PetInstanceAttrList[i].Value;
					break;
				case (int)Attribute.PhysicalOffenseAmp:
					OptPhysicalOffenseAmp = (int)instancePet.PetInstanceAttrList[i].Value;
					break;
				case (int)Attribute.MagicalOffenseAmp:
					OptMagicalOffenseAmp = (int)instancePet.PetInstanceAttrList[i].Value;
					break;
				case (int)Attribute.PhysicalDefenseAmp:
					OptPhysicalDefenseAmp = (int)instancePet.PetInstanceAttrList[i].Value;
					break;
				case (int)Attribute.MagicalDefenseAmp:
					OptMagicalDefenseAmp = (int)instancePet.PetInstanceAttrList[i].Value;
					break;
			}
		}
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// These setters fill fields that a constructor left at defaults, such as AccountHeroId after
	/// the packet constructor or PetId after the PetInstance one.
	/// </summary>
	public void SetAccountHeroId(int nAccountHeroId)
	{
		AccountHeroId = nAccountHeroId;
	}

	public void SetLevel(int nLevel)
	{
		Level = nLevel;
	}

	public void SetPetId(int nId)
	{
		PetId = nId;
	}

	#endregion

	#region Private Methods
	/// <summary>
	/// Weighting factors are stored scaled by 10000, so 15000 yields 1.5. The attribute must exist
	/// in Config.instance.AttrList for Find to return an entry.
	/// </summary>
	private float GetAttrWeightingFactor(int nAttrId)
	{
		return Config.instance.AttrList.Find(delegate(Attr a) { return a.AttrId == nAttrId; }).WeightingFactor/10000f;
	}
	#endregion
}
