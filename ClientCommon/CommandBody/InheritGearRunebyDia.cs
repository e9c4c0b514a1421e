/*
 * Variant of InheritGearRune without ownFirstUse; its reply keeps both rune arrays and
 * inheritGearOwned, with dia in place of gold, ownGold and success.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class InheritGearRunebyDiaCommandBody : Body
	{
		public Guid extractionGearId;
		public Guid inheritGearId;
	}

	public class InheritGearRunebyDiaResponseBody : Body
	{
		public int dia;
		public PDAccountHeroGearRune[] extractionGearRunes;
		public bool inheritGearOwned;
		public PDAccountHeroGearRune[] inheritGearRunes;
	}
}
