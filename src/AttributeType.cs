/// <summary>
/// Attribute ids by the names the mount popup shows them under.
/// </summary>
public static class AttributeType
{
	/// <summary>
	/// Each constant holds the int value of the Attribute member it names, so popup code can
	/// compare it with int attribute ids without a cast. Being const, the value is fixed into every
	/// caller when that caller is built.
	/// </summary>
	public const int MAXHP = (int)Attribute.MaxHp;
	public const int PHYSICALOFFENSE = (int)Attribute.PhysicalOffense;
	public const int MAGICALOFFENSE = (int)Attribute.MagicalOffense;
	public const int PHYSICALDEFENSE = (int)Attribute.PhysicalDefense;
	public const int MAGICALDEFENSE = (int)Attribute.MagicalDefense;
	public const int ACCURACY = (int)Attribute.Accuracy;
	public const int DODGE = (int)Attribute.Dodge;
	public const int MOVESPEED = (int)Attribute.MoveSpeed;
	/// <summary>
	/// Holds the value of Attribute.HpPerHit.
	/// </summary>
	public const int HPREGENPERHIT = (int)Attribute.HpPerHit;
	/// <summary>
	/// Holds the value of Attribute.FpConsume.
	/// </summary>
	public const int FPCONSUMEPERSEC = (int)Attribute.FpConsume;
}
