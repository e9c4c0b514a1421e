/*
 * Request and reply bodies are both empty.
 */
namespace ClientCommon.CommandBody
{
	public class GuildApplyRefuseAllCommandBody : Body
	{
	}

	public class GuildApplyRefuseAllResponseBody : Body
	{
	}
}
