namespace RappelzHelper
{
	/// <summary>
	/// Displays of the pet popup's bead page.
	/// </summary>
	public enum BeadDisplayType
	{
		BeadEquip = 0,
	}
}
