/*
 * Request is empty; the reply returns only a continentId.
 */
namespace ClientCommon.CommandBody
{
	public class FieldOfHonorExitCommandBody : Body
	{
	}

	public class FieldOfHonorExitResponseBody : Body
	{
		public int continentId;
	}
}
