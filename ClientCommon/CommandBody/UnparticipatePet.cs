/*
 * Unparticipating a pet exchanges empty request and reply bodies.
 */
namespace ClientCommon.CommandBody
{
	public class UnparticipatePetCommandBody : Body
	{
	}

	public class UnparticipatePetResponseBody : Body
	{
	}
}
