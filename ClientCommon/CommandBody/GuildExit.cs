/*
 * Request and reply bodies declare no fields.
 */
namespace ClientCommon.CommandBody
{
	public class GuildExitCommandBody : Body
	{
	}

	public class GuildExitResponseBody : Body
	{
	}
}
