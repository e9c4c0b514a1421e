/*
 * Command sends an inventory slot number; the response returns the socket id used.
 */
namespace ClientCommon.CommandBody
{
	public class BeadEquipCommandBody : Body
	{
		public int slotNo;
	}

	public class BeadEquipResponseBody : Body
	{
		public int socketId;
	}
}
