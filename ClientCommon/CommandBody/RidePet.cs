/*
 * Command and response bodies that declare no fields of their own.
 */
namespace ClientCommon.CommandBody
{
	public class RidePetCommandBody : Body
	{
	}

	public class RidePetResponseBody : Body
	{
	}
}
