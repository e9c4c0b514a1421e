/*
 * Command and response bodies with no fields, identified by type alone.
 */
namespace ClientCommon.CommandBody
{
	public class CursedDockStartCommandBody : Body
	{
	}

	public class CursedDockStartResponseBody : Body
	{
	}
}
