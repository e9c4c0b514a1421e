/*
 * Request and reply bodies both declare no fields.
 */
namespace ClientCommon.CommandBody
{
	public class GuildChangeAutoJoinRefusedCommandBody : Body
	{
	}

	public class GuildChangeAutoJoinRefusedResponseBody : Body
	{
	}
}
