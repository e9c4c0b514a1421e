/*
 * Gives the new winner guild's Guid and name.
 */
using System;

namespace ClientCommon.ServerEventBody
{
	public class SEBGuildBattlefieldWinnerChangeEventBody : Body
	{
		public Guid guildId;
		public string guildName;
	}
}
