/*
 * Request is empty; the reply returns the guild's id, name, message, master, counts, resources and
 * disband state with its remaining time.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class GuildInfoCommandBody : Body
	{
	}

	public class GuildInfoResponseBody : Body
	{
		public float disbandRemainingTime;
		public Guid id;
		public bool isDisbanding;
		public int level;
		public int masterId;
		public string masterName;
		public int memberCount;
		public string message;
		public string name;
		public long unOwnGold;
		public int waterOfLife;
	}
}
