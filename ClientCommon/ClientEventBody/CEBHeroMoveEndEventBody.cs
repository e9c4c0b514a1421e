/*
 * Event body holding a single int account hero id and nothing else.
 */
namespace ClientCommon.ClientEventBody
{
	public class CEBHeroMoveEndEventBody : Body
	{
		public int accountHeroId;
	}
}
