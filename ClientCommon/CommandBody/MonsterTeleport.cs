/*
 * Command sends a long instanceId, a PDVector3 position and rotationY; the response body declares
 * no fields.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class MonsterTeleportCommandBody : Body
	{
		public long instanceId;
		public PDVector3 position;
		public float rotationY;
	}

	public class MonsterTeleportResponseBody : Body
	{
	}
}
