/*
 * Holds the hero id whose take-off motion starts.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBStartTakeOffMotionEventBody : Body
	{
		public int accountHeroId;
	}
}
