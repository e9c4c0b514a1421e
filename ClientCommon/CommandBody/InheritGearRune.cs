/*
 * Request names extraction and inherit gears by Guid with ownFirstUse; the reply returns both
 * gears' rune arrays, gold, ownGold, inheritGearOwned and success.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class InheritGearRuneCommandBody : Body
	{
		public Guid extractionGearId;
		public Guid inheritGearId;
		public bool ownFirstUse;
	}

	public class InheritGearRuneResponseBody : Body
	{
		public PDAccountHeroGearRune[] extractionGearRunes;
		public long gold;
		public bool inheritGearOwned;
		public PDAccountHeroGearRune[] inheritGearRunes;
		public long ownGold;
		public bool success;
	}
}
