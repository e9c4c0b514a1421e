/*
 * Command names one gear item by Guid together with an int account hero id; the response returns a
 * single PDAccountHeroGearEx record.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class AccountHeroGearInfoCommandBody : Body
	{
		public int accountHeroId;
		public Guid accountHeroGearId;
	}

	public class AccountHeroGearInfoResponseBody : Body
	{
		public PDAccountHeroGearEx targetAccountHeroGear;
	}
}
