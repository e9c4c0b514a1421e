/*
 * Gives shop option code names to members of the Attribute enum as int constants, so option ids
 * and attribute ids compare directly.
 */
namespace Common
{
	/// <summary>
	/// Attribute ids of the luxury shop options.
	/// </summary>
	public static class OptionType
	{
		public const int ATTACKPOWER_PERCENT = (int)Attribute.PhysicalOffenseAmp;
		public const int ASPD_PERCENT = (int)Attribute.AttackSpeed;
		/// <summary>
		/// Some names differ from their attribute: ACCURACY_REDUCE_PERCENT is Dodge, REGEN_STAMINA
		/// is HpPerSecond and REGEN_AETHER is MpPerSecond.
		/// </summary>
		public const int ACCURACY_REDUCE_PERCENT = (int)Attribute.Dodge;
		public const int CRITICAL_PERCENT = (int)Attribute.Critical;
		public const int BLOCK_REVERSE_PERCENT = (int)Attribute.DamageReflex;
		public const int BLOCK_REDUCE_PERCENT = (int)Attribute.DamageReduction;
		public const int MOVESPEED = (int)Attribute.MoveSpeed;
		public const int REGEN_STAMINA = (int)Attribute.HpPerSecond;
		public const int REGEN_AETHER = (int)Attribute.MpPerSecond;
	}
}
