/*
 * Empty Body subclass that receivers can tell apart only by its type.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBCursedDockPlayStartEventBody : Body
	{
	}
}
