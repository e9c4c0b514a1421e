/*
 * Names a hero by accountHeroId and the achieveId it acquired.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBAchieveAcquisitionEventBody : Body
	{
		public int accountHeroId;
		public int achieveId;
	}
}
