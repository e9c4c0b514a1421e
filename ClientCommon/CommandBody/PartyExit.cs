/*
 * Empty command-only body; this file declares no response body.
 */
namespace ClientCommon.CommandBody
{
	public class PartyExitCommandBody : Body
	{
	}
}
