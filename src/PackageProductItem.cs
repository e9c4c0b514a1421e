/// <summary>
/// An item of a package product.
/// </summary>
public class PackageProductItem
{
	public PackageProductItem(int nProductId, int nItemId, int nCount, bool bOwned)
	{
		Count = nCount;
	}

	public int Count { get; private set; }
}
