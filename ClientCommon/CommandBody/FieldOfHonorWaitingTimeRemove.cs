/*
 * Request is empty; the reply returns only dia.
 */
namespace ClientCommon.CommandBody
{
	public class FieldOfHonorWaitingTimeRemoveCommandBody : Body
	{
	}

	public class FieldOfHonorWaitingTimeRemoveResponseBody : Body
	{
		public int dia;
	}
}
