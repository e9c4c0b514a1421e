namespace ProtocolInfo
{
	/// <summary>
	/// The attribute ids of the buffs a chapter shows, by their names in the chapter popup.
	/// </summary>
	public static class BuffStat
	{
		public const int MaxHp = (int)Attribute.MaxHp;
		public const int PhysicalAttMax = (int)Attribute.PhysicalOffense;
		public const int MagicAttMax = (int)Attribute.MagicalOffense;
		public const int PhysicalDefMax = (int)Attribute.PhysicalDefense;
		public const int MagicDefMax = (int)Attribute.MagicalDefense;
		public const int Accuracy = (int)Attribute.Accuracy;
		public const int Dodge = (int)Attribute.Dodge;
	}
}
