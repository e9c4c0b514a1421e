/*
 * Command sends a masterId; the response returns two arrays of distinct PD types,
 * limitedProductBuyCounts and limitedProductSellCounts.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class LimitedProductMasterInfoCommandBody : Body
	{
		public int masterId;
	}

	public class LimitedProductMasterInfoResponseBody : Body
	{
		public PDLimitedProductBuyCount[] limitedProductBuyCounts;
		public PDLimitedProductSellCount[] limitedProductSellCounts;
	}
}
