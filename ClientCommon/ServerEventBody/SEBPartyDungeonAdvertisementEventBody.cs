/*
 * Advertises a party dungeon with its dungeon type, dungoenId, instance id, master name and time.
 */
using System;

namespace ClientCommon.ServerEventBody
{
	public class SEBPartyDungeonAdvertisementEventBody : Body
	{
		public int dungeonType;
		public int dungoenId;
		public long instanceId;
		public string masterName;
		public DateTime time;
	}
}
