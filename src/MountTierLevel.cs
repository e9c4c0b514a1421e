/// <summary>
/// What a mount tier gives at a level.
/// </summary>
public class MountTierLevel
{
	/// <summary>
	/// Stores one row of per-level values exactly as given. The float values are neither rounded
	/// nor range-checked.
	/// </summary>
	public MountTierLevel(int nTier, int nLevel, float fPhysicalOffense, float fMagicalOffense, float fPhysicalDefense, float fMagicalDefense, float fAccuracy, float fDodge, float fMaxHP, float fHpPerHit, float fMoveSpeed, float fFpConsume)
	{
		Tier = nTier;
		Level = nLevel;
		PhysicalOffense = fPhysicalOffense;
		MagicalOffense = fMagicalOffense;
		PhysicalDefense = fPhysicalDefense;
		MagicalDefense = fMagicalDefense;
		Accuracy = fAccuracy;
		Dodge = fDodge;
		MaxHP = fMaxHP;
		HpPerHit = fHpPerHit;
		MoveSpeed = fMoveSpeed;
		FpConsume = fFpConsume;
	}

	/// <summary>
	/// Tier and Level are kept together with the values. The class itself does not check that Tier
	/// matches the MountTier whose list holds this row.
	/// </summary>
	public int Tier { get; private set; }
	public int Level { get; private set; }
	public float PhysicalOffense { get; private set; }
	public float MagicalOffense { get; private set; }
	public float PhysicalDefense { get; private set; }
	public float MagicalDefense { get; private set; }
	public float Accuracy { get; private set; }
	public float Dodge { get; private set; }
	public float MaxHP { get; private set; }
	public float HpPerHit { get; private set; }
	public float MoveSpeed { get; private set; }
	/// <summary>
	/// FpConsume is stored alongside the stat values and, like them, is fixed once the object is
	/// built.
	/// </summary>
	public float FpConsume { get; private set; }
}
