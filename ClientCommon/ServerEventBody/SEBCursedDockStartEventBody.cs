/*
 * Declares no fields, so only the class identity is meaningful.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBCursedDockStartEventBody : Body
	{
	}
}
