/*
 * Holds the continent id given when leaving the fallen city.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBFallenCityExitEventBody : Body
	{
		public int continentId;
	}
}
