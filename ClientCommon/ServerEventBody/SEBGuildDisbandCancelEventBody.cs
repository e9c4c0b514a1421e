/*
 * Has no fields, so the cancellation is expressed purely by the type.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBGuildDisbandCancelEventBody : Body
	{
	}
}
