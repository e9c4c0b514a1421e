/*
 * Field-less Body subclass whose type announces the disband.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBGuildDisbandedEventBody : Body
	{
	}
}
