/*
 * Empty command; the response returns only an int continentId.
 */
namespace ClientCommon.CommandBody
{
	public class SecretChamberExitCommandBody : Body
	{
	}

	public class SecretChamberExitResponseBody : Body
	{
		public int continentId;
	}
}
