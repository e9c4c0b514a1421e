/*
 * Request and reply bodies both declare no fields.
 */
namespace ClientCommon.CommandBody
{
	public class GuildInviteRefuseAllCommandBody : Body
	{
	}

	public class GuildInviteRefuseAllResponseBody : Body
	{
	}
}
