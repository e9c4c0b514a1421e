/*
 * Event body holding only an int account hero id.
 */
namespace ClientCommon.ClientEventBody
{
	public class CEBHeroMoveStartEventBody : Body
	{
		public int accountHeroId;
	}
}
