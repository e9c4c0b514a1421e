/*
 * Holds the account hero id leaving the interest area.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBHeroInterestAreaExitEventBody : Body
	{
		public int accountHeroId;
	}
}
