/*
 * Command sends a target account hero id; the response has no fields.
 */
namespace ClientCommon.CommandBody
{
	public class ChangeHeroCommandBody : Body
	{
		public int targetAccountHeroId;
	}

	public class ChangeHeroResponseBody : Body
	{
	}
}
