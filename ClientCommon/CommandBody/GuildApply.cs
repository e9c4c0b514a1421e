/*
 * Request names a guildId; the reply returns the guild id, name, point, member grade, isMember and
 * a float buff remaining time.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class GuildApplyCommandBody : Body
	{
		public Guid guildId;
	}

	public class GuildApplyResponseBody : Body
	{
		public float guildBattlefieldWinnerBuffRemainingTime;
		public Guid guildId;
		public int guildMemberGrade;
		public string guildName;
		public int guildPoint;
		public bool isMember;
	}
}
