/*
 * Request is empty; the reply returns a guildActiveLogs array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GuildActiveJournalCommandBody : Body
	{
	}

	public class GuildActiveJournalResponseBody : Body
	{
		public PDGuildActiveLog[] guildActiveLogs;
	}
}
