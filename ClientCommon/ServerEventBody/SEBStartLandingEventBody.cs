/*
 * Gives the hero id and move speed as landing begins.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBStartLandingEventBody : Body
	{
		public int accountHeroId;
		public float moveSpeed;
	}
}
