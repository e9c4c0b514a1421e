/*
 * Command sends a socket id; the response returns a dia balance.
 */
namespace ClientCommon.CommandBody
{
	public class BeadSocketExtendCommandBody : Body
	{
		public int socketId;
	}

	public class BeadSocketExtendResponseBody : Body
	{
		public int dia;
	}
}
