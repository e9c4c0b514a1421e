/// <summary>
/// A pet at a level: what it gives and what it costs.
/// </summary>
public class PetLevel
{
	/// <summary>
	/// Stores one pet-level row as given. Every value is fixed once the object is built, because
	/// all setters are private.
	/// </summary>
	public PetLevel(int nPetId, int nLevel, int nRequiredHeart, int nPhysicalOffense, int nMagicalOffense, int nPhysicalDefense, int nMagicalDefense, int nAccuracy, int nMaxHp, float fMoveSpeed, int nDodge, int nAddDamage, int nHpPerHit, int nHpAmp, int nDisassembleHeart, int nQualityDisassembleUnOwnDia, int nQualityDisassembleHeart)
	{
		// PetId and Level are stored together with the row's values, so one object describes a
		// single pet at a single level.
		PetId = nPetId;
		Level = nLevel;
		RequiredHeart = nRequiredHeart;
		PhysicalOffense = nPhysicalOffense;
		MagicalOffense = nMagicalOffense;
		PhysicalDefense = nPhysicalDefense;
		MagicalDefense = nMagicalDefense;
		Accuracy = nAccuracy;
		MaxHp = nMaxHp;
		// MoveSpeed is the only fractional value in the row; every other stat and cost is a whole
		// number.
		MoveSpeed = fMoveSpeed;
		Dodge = nDodge;
		AddDamage = nAddDamage;
		HpPerHit = nHpPerHit;
		HpAmp = nHpAmp;
		DisassembleHeart = nDisassembleHeart;
		QualityDisassembleUnOwnDia = nQualityDisassembleUnOwnDia;
		QualityDisassembleHeart = nQualityDisassembleHeart;
	}

	public int PetId { get; private set; }
	public int Level { get; private set; }
	/// <summary>
	/// RequiredHeart is stored unchecked, so zero or negative table values pass through unchanged.
	/// </summary>
	public int RequiredHeart { get; private set; }
	public int PhysicalOffense { get; private set; }
	public int MagicalOffense { get; private set; }
	public int PhysicalDefense { get; private set; }
	public int MagicalDefense { get; private set; }
	public int Accuracy { get; private set; }
	public int MaxHp { get; private set; }
	public float MoveSpeed { get; private set; }
	public int Dodge { get; private set; }
	public int AddDamage { get; private set; }
	public int HpPerHit { get; private set; }
	public int HpAmp { get; private set; }
	/// <summary>
	/// The three disassemble values are kept separately from the stat values and are not derived
	/// from them.
	/// </summary>
	public int DisassembleHeart { get; private set; }
	public int QualityDisassembleUnOwnDia { get; private set; }
	public int QualityDisassembleHeart { get; private set; }
}
