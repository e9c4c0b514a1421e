/*
 * Pairs the hero id with the joined guild's Guid and name.
 */
using System;

namespace ClientCommon.ServerEventBody
{
	public class SEBHeroGuildJoinedEventBody : Body
	{
		public int accountHeroId;
		public Guid guildId;
		public string guildName;
	}
}
