/*
 * Gives the hero id, attack motion number and Y rotation.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBHeroBeginAttackEventBody : Body
	{
		public int accountHeroId;
		public int attackMotionNo;
		public float rotationY;
	}
}
