/*
 * Request is empty; the reply returns the appUsers applicants and the guild's isAutoJoin flag.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GuildRequestApplyUserListCommandBody : Body
	{
	}

	public class GuildRequestApplyUserListResponseBody : Body
	{
		public PDGuildApplyUser[] appUsers;
		public bool isAutoJoin;
	}
}
