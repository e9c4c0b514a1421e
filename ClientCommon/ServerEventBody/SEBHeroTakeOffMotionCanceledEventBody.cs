/*
 * Holds the id of the hero whose take-off motion was canceled.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBHeroTakeOffMotionCanceledEventBody : Body
	{
		public int accountHeroId;
	}
}
