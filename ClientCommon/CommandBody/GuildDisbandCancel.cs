/*
 * Request and reply bodies both carry no fields.
 */
namespace ClientCommon.CommandBody
{
	public class GuildDisbandCancelCommandBody : Body
	{
	}

	public class GuildDisbandCancelResponseBody : Body
	{
	}
}
