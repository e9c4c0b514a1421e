/// <summary>
/// How often a purchase product was bought.
/// </summary>
public class PurchaseProductBuyCount
{
	public PurchaseProductBuyCount(int nProductId, int nEventCount, int nCount)
	{
		ProductId = nProductId;
		EventCount = nEventCount;
		Count = nCount;
	}

	public int ProductId { get; private set; }
	public int EventCount { get; private set; }
	public int Count { get; private set; }
}
