/*
 * Request names extraction and inherit gears by Guid with ownFirstUse; the reply returns both attr
 * enchant levels, gold, ownGold, inheritGearOwned and success.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class InheritGearAttrEnchantLevelCommandBody : Body
	{
		public Guid extractionGearId;
		public Guid inheritGearId;
		public bool ownFirstUse;
	}

	public class InheritGearAttrEnchantLevelResponseBody : Body
	{
		public int extractionGearAttrEnchantLevel;
		public long gold;
		public int inheritGearAttrEnchantLevel;
		public bool inheritGearOwned;
		public long ownGold;
		public bool success;
	}
}
