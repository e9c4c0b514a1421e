/*
 * Request is empty; the reply returns only a continentId.
 */
namespace ClientCommon.CommandBody
{
	public class FallenCityExitCommandBody : Body
	{
	}

	public class FallenCityExitResponseBody : Body
	{
		public int continentId;
	}
}
