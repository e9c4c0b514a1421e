namespace ClientCommon.PacketData
{
	public class PDPackageProduct
	{
	}
}
