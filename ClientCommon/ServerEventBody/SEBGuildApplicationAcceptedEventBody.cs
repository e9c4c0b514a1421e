/*
 * Gives the guild Guid and name, plus the winner buff remaining time.
 */
using System;

namespace ClientCommon.ServerEventBody
{
	public class SEBGuildApplicationAcceptedEventBody : Body
	{
		public float guildBattlefieldWinnerBuffRemainingTime;
		public Guid guildId;
		public string guildName;
	}
}
