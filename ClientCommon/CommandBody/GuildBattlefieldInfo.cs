/*
 * Request is empty; the reply returns bestRecord, myBestRecord, memberCount and campMemberCount,
 * as single records rather than arrays as in dungeon info replies.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GuildBattlefieldInfoCommandBody : Body
	{
	}

	public class GuildBattlefieldInfoResponseBody : Body
	{
		public PDGuildBattlefieldRecord bestRecord;
		public int campMemberCount;
		public int memberCount;
		public PDGuildBattlefieldRecord myBestRecord;
	}
}
