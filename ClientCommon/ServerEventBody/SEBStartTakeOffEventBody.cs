/*
 * Gives the hero id and move speed as take-off begins.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBStartTakeOffEventBody : Body
	{
		public int accountHeroId;
		public float moveSpeed;
	}
}
