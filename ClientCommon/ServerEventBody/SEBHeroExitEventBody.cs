/*
 * Holds only the account hero id of the exiting hero.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBHeroExitEventBody : Body
	{
		public int accountHeroId;
	}
}
