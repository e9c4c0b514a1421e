/// <summary>
/// A pet the pet gacha can give.
/// </summary>
public class PickPetAvailableProduct
{
	public PickPetAvailableProduct(int nStoreId, int nCategoryId, int nProductNo, int nPetId, int nSortNo, int nPetInstanceId)
	{
		PetId = nPetId;
		PetInstanceId = nPetInstanceId;
	}

	public int PetId { get; private set; }
	public int PetInstanceId { get; private set; }
}
