/// <summary>
/// Holds one region of a continent: its id, the continent it belongs to, a name key and the start
/// point given as X, Y and Z; no property can change once the constructor has run.
/// </summary>
public class ContinentRegion
{
	public ContinentRegion(int nRegionId, int nContinentId, string sName, string sNameKey, float fStartXPosition, float fStartYPosition, float fStartZPosition)
	{
		this.RegionId = nRegionId;
        this.ContinentId = nContinentId;
		this.NameKey = sNameKey;
		this.StartXPosition = fStartXPosition;
		this.StartYPosition = fStartYPosition;
		this.StartZPosition = fStartZPosition;
	}
	
	public int RegionId { get; private set; }
	public int ContinentId { get; private set; }
	public string Name { get; private set; }
	public string NameKey { get; private set; }
	public float StartXPosition { get; private set; }
	public float StartYPosition { get; private set; }
	public float StartZPosition { get; private set; }
}
