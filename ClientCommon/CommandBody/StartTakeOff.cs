/*
 * Empty command; the response returns an int fp, like SkyDungeonStart's response.
 */
namespace ClientCommon.CommandBody
{
	public class StartTakeOffCommandBody : Body
	{
	}

	public class StartTakeOffResponseBody : Body
	{
		public int fp;
	}
}
