/// <summary>
/// Item ids the pet tips check.
/// </summary>
public enum FreePetItemType
{
	OneDay = 22001,
}
