/*
 * Request gives guildName and isAutoJoin; the reply returns a guildId Guid.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class GuildCreateCommandBody : Body
	{
		public string guildName;
		public bool isAutoJoin;
	}

	public class GuildCreateResponseBody : Body
	{
		public Guid guildId;
	}
}
