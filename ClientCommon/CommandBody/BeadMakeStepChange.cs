/*
 * Empty command; the response returns a dia balance and a bead make step id.
 */
namespace ClientCommon.CommandBody
{
	public class BeadMakeStepChangeCommandBody : Body
	{
	}

	public class BeadMakeStepChangeResponseBody : Body
	{
		public int dia;
		public int beadMakeStepId;
	}
}
