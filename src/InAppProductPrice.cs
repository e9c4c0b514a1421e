/// <summary>
/// Pairs a product id and store type with a price string. Only PriceString has a public setter, so
/// it alone can be replaced after construction.
/// </summary>
public class InAppProductPrice
{
	#region Properties

	public int InAppProductId { get; private set; }

	public int StoreType { get; private set; }

	public string PriceString { get; set; }

	#endregion

	#region Constructors

	public InAppProductPrice(int nInAppProductId, int nStoreType, string sPriceString)
	{
		InAppProductId = nInAppProductId;
		StoreType = nStoreType;
		PriceString = sPriceString;
	}

	#endregion
}
