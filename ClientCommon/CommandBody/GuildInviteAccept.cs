/*
 * Request names a guildId; the reply returns guildBattlefieldWinnerBuffRemainingTime, which
 * GuildApply also sends.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class GuildInviteAcceptCommandBody : Body
	{
		public Guid guildId;
	}

	public class GuildInviteAcceptResponseBody : Body
	{
		public float guildBattlefieldWinnerBuffRemainingTime;
	}
}
