/// <summary>
/// An item of a package product.
/// </summary>
public class PackageProductItem
{
	public PackageProductItem(int nProductId, int nItemId, int nCount, bool bOwned)
	{
		ProductId = nProductId;
		ItemId = nItemId;
		Count = nCount;
		Owned = bOwned;
	}

	public int ProductId { get; private set; }
	public int ItemId { get; private set; }
	public int Count { get; private set; }
	public bool Owned { get; private set; }
}
