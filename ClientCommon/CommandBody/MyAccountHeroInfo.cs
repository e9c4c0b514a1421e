/*
 * Command sends accountHeroId; the response returns only a continentId.
 */
namespace ClientCommon.CommandBody
{
	public class MyAccountHeroInfoCommandBody : Body
	{
		public int accountHeroId;
	}

	public class MyAccountHeroInfoResponseBody : Body
	{
		public int continentId;
	}
}
