/*
 * A guild summary keyed by Guid, with master, level, member count and long battle power.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDGuild
	{
		public long battlePower;
		public Guid id;
		public int level;
		public int masterId;
		public string masterName;
		public int memberCount;
		public string name;
	}
}
