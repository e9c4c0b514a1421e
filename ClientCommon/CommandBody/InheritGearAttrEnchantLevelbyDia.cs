/*
 * Variant of InheritGearAttrEnchantLevel without ownFirstUse; its reply has dia in place of gold,
 * ownGold and success.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class InheritGearAttrEnchantLevelbyDiaCommandBody : Body
	{
		public Guid extractionGearId;
		public Guid inheritGearId;
	}

	public class InheritGearAttrEnchantLevelbyDiaResponseBody : Body
	{
		public int dia;
		public int extractionGearAttrEnchantLevel;
		public int inheritGearAttrEnchantLevel;
		public bool inheritGearOwned;
	}
}
