/*
 * Request names a guildId; the reply declares the same eleven fields as GuildInfoResponseBody, in
 * the same order, so the two shapes stay aligned.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class GuildInfoOtherCommandBody : Body
	{
		public Guid guildId;
	}

	public class GuildInfoOtherResponseBody : Body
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
