/// <summary>
/// Describes a daily exchange product: its store and category, the money type and amount it costs,
/// how many times it may be exchanged and how many times it has been, and the targets it gives.
/// </summary>
public class DailyExchangeProduct
{
	public DailyExchangeProduct(int nProductId, int nStoreId, int nCategoryId, int nSourceMoneyType, int nSourceMoneyAmount, int nLimitCount, int nExchangedCount)
	{
		this.ProductId = nProductId;
		this.StoreId = nStoreId;
		this.CategoryId = nCategoryId;
		this.SourceMoneyType = nSourceMoneyType;
		this.SourceMoneyAmount = nSourceMoneyAmount;
		this.LimitCount = nLimitCount;
		this.ExchangedCount = nExchangedCount;
		this.DailyExchangeProductTargetList = new System.Collections.Generic.List<DailyExchangeProductTarget>();
	}
	
	public int ProductId { get; private set; }
	public int StoreId { get; private set; }
	public int CategoryId { get; private set; }
	public int SourceMoneyType { get; private set; }
	public int SourceMoneyAmount { get; private set; }
	public int LimitCount { get; private set; }
	public int ExchangedCount { get; private set; }
	public System.Collections.Generic.List<DailyExchangeProductTarget> DailyExchangeProductTargetList { get; private set; }

	/// <summary>
	/// Adds one exchange; neither this method nor SetExchangedCount compares the count with
	/// LimitCount.
	/// </summary>
	public void UpdateExchangedCount()
	{
		this.ExchangedCount++;
	}

	/// <summary>
	/// Replaces the count outright, for example resetting it to 0.
	/// </summary>
	public void SetExchangedCount(int nCount)
	{
		this.ExchangedCount = nCount;
	}
}
