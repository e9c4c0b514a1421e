/*
 * Gives an NPC position vector and its Y-axis rotation.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBCursedDockNpcMoveEventBody : Body
	{
		public PDVector3 position;
		public float rotationY;
	}
}
