/*
 * Event body holding a PDVector3 position and a float Y-axis rotation.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ClientEventBody
{
	public class CEBCursedDockNpcMoveEventBody : Body
	{
		public PDVector3 position;
		public float rotationY;
	}
}
