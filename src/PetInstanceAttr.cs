/// <summary>
/// An attribute of a pet reward.
/// </summary>
public class PetInstanceAttr
{
	public PetInstanceAttr(int nPetInstanceId, int nAttrId, float fValue)
	{
		AttrId = nAttrId;
		Value = fValue;
	}

	public int AttrId { get; private set; }
	public float Value { get; private set; }
}
