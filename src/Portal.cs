/// <summary>
/// A portal of a continent and the portal it leads to.
/// </summary>
public class Portal
{
	/// <summary>
	/// Name is looked up in Config.instance.Dic by sNameKey, so that dictionary must hold the key
	/// before a portal is built; the start coordinates and LinkedPotalId are stored as given.
	/// </summary>
	public Portal(int nPotalId, string sName, string sNameKey, int nContinentId, float fStartXPosition, float fStartYPosition, float fStartZPosition, int nLinkedPotalId)
	{
		PotalId = nPotalId;
		Name = Config.instance.Dic[sNameKey];
		ContinentId = nContinentId;
		StartXPosition = fStartXPosition;
		StartYPosition = fStartYPosition;
		StartZPosition = fStartZPosition;
		LinkedPotalId = nLinkedPotalId;
	}

	/// <summary>
	/// Every property has a private setter, so a portal never changes after construction.
	/// </summary>
	public int PotalId { get; private set; }
	public string Name { get; private set; }
	public int ContinentId { get; private set; }
	public float StartXPosition { get; private set; }
	public float StartYPosition { get; private set; }
	public float StartZPosition { get; private set; }
	public int LinkedPotalId { get; private set; }
}
