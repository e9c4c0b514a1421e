/*
 * A PDReward whose payload is the Guid of the account hero gear.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDGearReward : PDReward
	{
		public Guid accountHeroGearId;
	}
}
