/*
 * Request is empty; the reply returns guilds as a PDGuild array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GuildRequestGuildInviteListCommandBody : Body
	{
	}

	public class GuildRequestGuildInviteListResponseBody : Body
	{
		public PDGuild[] guilds;
	}
}
