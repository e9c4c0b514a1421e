namespace ClientCommon.PacketData
{
	public class PDPickWarehouseSlot
	{
	}
}
