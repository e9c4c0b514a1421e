/*
 * Command sends a PDVector3 position and rotationY; the response declares no fields.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class StartLandingCommandBody : Body
	{
		public PDVector3 position;
		public float rotationY;
	}

	public class StartLandingResponseBody : Body
	{
	}
}
