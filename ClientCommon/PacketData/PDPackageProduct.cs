/*
 * A package product for sale: in-app IDs, display price string, image and buy limits.
 */
namespace ClientCommon.PacketData
{
	public class PDPackageProduct
	{
		public int buyCount;
		public int buyLimitCount;
		public string imageName;
		public string inAppProductId;
		public string inAppProductKey;
		public string priceString;
		public int productId;
	}
}
