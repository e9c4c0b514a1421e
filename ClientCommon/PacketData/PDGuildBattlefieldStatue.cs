/*
 * A statue's hero looks and stats; equippedGears uses PDGuildBattlefieldStatueEquippedGear, which
 * adds nothing to PDArenaStatueEquippedGear, and id is a Guid.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDGuildBattlefieldStatue
	{
		public int accountHeroId;
		public int battlePower;
		public int costumeId;
		public bool costumeVisible;
		public PacketData.PDGuildBattlefieldStatueEquippedGear[] equippedGears;
		public int heroId;
		public System.Guid id;
		public int level;
		public int mountTier;
		public string name;
		public int tradition;
	}
}
