/*
 * Empty command whose response returns one float, realMoveSpeed.
 */
namespace ClientCommon.CommandBody
{
	public class CompleteLandingCommandBody : Body
	{
	}

	public class CompleteLandingResponseBody : Body
	{
		public float realMoveSpeed;
	}
}
