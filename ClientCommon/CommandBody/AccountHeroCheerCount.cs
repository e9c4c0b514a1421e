/*
 * Command sends an account hero id; the response returns one int count.
 */
namespace ClientCommon.CommandBody
{
	public class AccountHeroCheerCountCommandBody : Body
	{
		public int accountHeroId;
	}

	public class AccountHeroCheerCountResponseBody : Body
	{
		public int receivedCheerCount;
	}
}
