namespace ClientCommon.PacketData
{
	public class PDPackageProductItem
	{
	}
}
