/*
 * Command sends an int storeType; the response returns two arrays of different PD types,
 * packageProductItems and packageProducts.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PackageProductListCommandBody : Body
	{
		public int storeType;
	}

	public class PackageProductListResponseBody : Body
	{
		public PDPackageProductItem[] packageProductItems;
		public PDPackageProduct[] packageProducts;
	}
}
