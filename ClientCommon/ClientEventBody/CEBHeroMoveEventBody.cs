/*
 * Event body holding an account hero id with a PDVector3 position and a Y rotation.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ClientEventBody
{
	public class CEBHeroMoveEventBody : Body
	{
		public int accountHeroId;
		public PDVector3 position;
		public float rotationY;
	}
}
