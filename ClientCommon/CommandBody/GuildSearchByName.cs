/*
 * Request gives a guildName; the reply returns guild summary fields, with id a nullable Guid that
 * can be null.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class GuildSearchByNameCommandBody : Body
	{
		public string guildName;
	}

	public class GuildSearchByNameResponseBody : Body
	{
		public long battlePower;
		public Guid? id;
		public int level;
		public int masterId;
		public string masterName;
		public int memberCount;
		public string name;
	}
}
