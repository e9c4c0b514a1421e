/*
 * Body subclass with no fields, so the type itself is the whole message.
 */
namespace ClientCommon.ClientEventBody
{
	public class CEBExpDungeonAbandonEventBody : Body
	{
	}
}
