/*
 * Command sends a float pingAvg and the ints pingMax and pingMin; the response is empty.
 */
namespace ClientCommon.CommandBody
{
	public class PingLogAddCommandBody : Body
	{
		public float pingAvg;
		public int pingMax;
		public int pingMin;
	}

	public class PingLogAddResponseBody : Body
	{
	}
}
