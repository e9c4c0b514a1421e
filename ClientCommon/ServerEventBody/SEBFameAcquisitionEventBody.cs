/*
 * Pairs an account hero id with the fame id acquired.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBFameAcquisitionEventBody : Body
	{
		public int accountHeroId;
		public int fameId;
	}
}
