/*
 * Unriding a pet exchanges empty request and reply bodies.
 */
namespace ClientCommon.CommandBody
{
	public class UnRidePetCommandBody : Body
	{
	}

	public class UnRidePetResponseBody : Body
	{
	}
}
