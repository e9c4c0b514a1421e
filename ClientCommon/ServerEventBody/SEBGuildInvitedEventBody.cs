/*
 * Gives the guild Guid and name, the winner buff time and an isMember flag.
 */
using System;

namespace ClientCommon.ServerEventBody
{
	public class SEBGuildInvitedEventBody : Body
	{
		public float guildBattlefieldWinnerBuffRemainingTime;
		public Guid guildId;
		public string guildName;
		public bool isMember;
	}
}
