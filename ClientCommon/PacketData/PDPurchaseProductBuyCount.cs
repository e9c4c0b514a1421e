namespace ClientCommon.PacketData
{
	public class PDPurchaseProductBuyCount
	{
	}
}
