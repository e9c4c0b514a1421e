/*
 * Holds the account hero id that left its guild.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBHeroGuildExitedEventBody : Body
	{
		public int accountHeroId;
	}
}
