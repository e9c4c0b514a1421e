/*
 * Reports a landing with the account hero id and move speed.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBCompleteLandingEventBody : Body
	{
		public int accountHeroId;
		public float moveSpeed;
	}
}
