/*
 * Command and response bodies with no fields, so both are identified by type alone.
 */
namespace ClientCommon.CommandBody
{
	public class CompleteTakeOffCommandBody : Body
	{
	}

	public class CompleteTakeOffResponseBody : Body
	{
	}
}
