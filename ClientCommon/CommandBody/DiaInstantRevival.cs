/*
 * Empty command; the response returns hp, a PDVector3 position, a Y rotation and the dia amount
 * used.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class DiaInstantRevivalCommandBody : Body
	{
	}

	public class DiaInstantRevivalResponseBody : Body
	{
		public int hp;
		public PDVector3 position;
		public float rotationY;
		public int usedDia;
	}
}
