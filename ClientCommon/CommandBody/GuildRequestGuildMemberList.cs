/*
 * Request is empty; the reply returns guildMembers as a PDGuildMember array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GuildRequestGuildMemberListCommandBody : Body
	{
	}

	public class GuildRequestGuildMemberListResponseBody : Body
	{
		public PDGuildMember[] guildMembers;
	}
}
