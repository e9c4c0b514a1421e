/// <summary>
/// How often a purchase product was bought.
/// </summary>
public class PurchaseProductBuyCount
{
	public PurchaseProductBuyCount(int nProductId, int nEventCount, int nCount)
	{
		ProductId = nProductId;
		Count = nCount;
	}

	public int ProductId { get; private set; }
	public int Count { get; private set; }
}
