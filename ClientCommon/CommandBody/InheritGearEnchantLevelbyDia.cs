/*
 * Variant of InheritGearEnchantLevel without ownFirstUse; its reply has dia in place of gold,
 * ownGold and success.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class InheritGearEnchantLevelbyDiaCommandBody : Body
	{
		public Guid extractionGearId;
		public Guid inheritGearId;
	}

	public class InheritGearEnchantLevelbyDiaResponseBody : Body
	{
		public int dia;
		public int extractionGearEnchantLevel;
		public int inheritGearEnchantLevel;
		public bool intheritGearOwned;
	}
}
