namespace ContentsCommon.PacketData
{
	/// <summary>
	/// Refinery shortcuts: the tens digit is the workshop plus one, the ones digit its menu plus one.
	/// </summary>
	public enum ShortCutCommandType
	{
		ChainEnhance = 11,
		AttrEnhance = 12,
		RuneEnhance = 13,
		Compose = 21,
		EnchantInherit = 31,
	}
}
