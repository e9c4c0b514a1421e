/*
 * Request and reply bodies are both empty.
 */
namespace ClientCommon.CommandBody
{
	public class GuildChangeAutoJoinCommandBody : Body
	{
	}

	public class GuildChangeAutoJoinResponseBody : Body
	{
	}
}
