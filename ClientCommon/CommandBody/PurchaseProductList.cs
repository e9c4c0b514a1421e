/*
 * Empty command; the response returns a PDPurchaseProduct array named purchaseProducts.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PurchaseProductListCommandBody : Body
	{
	}

	public class PurchaseProductListResponseBody : Body
	{
		public PDPurchaseProduct[] purchaseProducts;
	}
}
