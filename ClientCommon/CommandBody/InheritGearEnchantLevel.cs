/*
 * Request names extraction and inherit gears by Guid with ownFirstUse; the reply returns both
 * enchant levels, gold figures and success, and names its owned flag intheritGearOwned.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class InheritGearEnchantLevelCommandBody : Body
	{
		public Guid extractionGearId;
		public Guid inheritGearId;
		public bool ownFirstUse;
	}

	public class InheritGearEnchantLevelResponseBody : Body
	{
		public int extractionGearEnchantLevel;
		public long gold;
		public int inheritGearEnchantLevel;
		public bool intheritGearOwned;
		public long ownGold;
		public bool success;
	}
}
