/*
 * Empty command and empty response; neither declares fields of its own.
 */
namespace ClientCommon.CommandBody
{
	public class SecretChamberStartCommandBody : Body
	{
	}

	public class SecretChamberStartResponseBody : Body
	{
	}
}
