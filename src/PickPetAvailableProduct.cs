/// <summary>
/// A pet the pet gacha can give.
/// </summary>
public class PickPetAvailableProduct
{
	public PickPetAvailableProduct(int nStoreId, int nCategoryId, int nProductNo, int nPetId, int nSortNo, int nPetInstanceId)
	{
		StoreId = nStoreId;
		CategoryId = nCategoryId;
		ProductNo = nProductNo;
		PetId = nPetId;
		SortNo = nSortNo;
		PetInstanceId = nPetInstanceId;
	}

	public int StoreId { get; private set; }
	public int CategoryId { get; private set; }
	public int ProductNo { get; private set; }
	public int PetId { get; private set; }
	public int SortNo { get; private set; }
	public int PetInstanceId { get; private set; }
}
