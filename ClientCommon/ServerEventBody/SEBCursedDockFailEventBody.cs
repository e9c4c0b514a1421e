/*
 * Declares no fields beyond Body, so the failure is conveyed by the type alone.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBCursedDockFailEventBody : Body
	{
	}
}
