/*
 * Request names a guildId; the reply body is empty.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class GuildInviteRefuseCommandBody : Body
	{
		public Guid guildId;
	}

	public class GuildInviteRefuseResponseBody : Body
	{
	}
}
