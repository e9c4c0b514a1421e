/*
 * Command sends a socket id and the response returns a slot number, the reverse of the equip pair.
 */
namespace ClientCommon.CommandBody
{
	public class BeadUnEquipCommandBody : Body
	{
		public int socketId;
	}

	public class BeadUnEquipResponseBody : Body
	{
		public int slotNo;
	}
}
