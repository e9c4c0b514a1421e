/*
 * Command sends only a PDVector3 position and no rotation; the response is empty.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class StartTakeOffMotionCommandBody : Body
	{
		public PDVector3 position;
	}

	public class StartTakeOffMotionResponseBody : Body
	{
	}
}
