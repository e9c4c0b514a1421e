/// <summary>
/// An attribute of a pet reward.
/// </summary>
public class PetInstanceAttr
{
	public PetInstanceAttr(int nPetInstanceId, int nAttrId, float fValue)
	{
		PetInstanceId = nPetInstanceId;
		AttrId = nAttrId;
		Value = fValue;
	}

	public int PetInstanceId { get; private set; }
	public int AttrId { get; private set; }
	public float Value { get; private set; }
}
