/// <summary>
/// Describes a place by id, continent, world position and location id, with its display name
/// resolved from the localized text table by key.
/// </summary>
public class LinkPlace
{
	public LinkPlace(int nPlaceId, string sName, string sNameKey, int nContinentId, float fXPosition, float fYPosition, float fZPosition, int nLocationId)
	{
		PlaceId = nPlaceId;
        Name = sName;
        NameKey = sNameKey;
        // Replaces the name assigned two lines above with the text looked up by sNameKey, so the
        // sName argument never survives construction.
        Name = Config.instance.Dic[sNameKey];
        ContinentId = nContinentId;
		XPosition = fXPosition;
		YPosition = fYPosition;
		ZPosition = fZPosition;
		LocationId = nLocationId;
	}

	public int PlaceId { get; private set; }
	public string Name { get; private set; }
	public string NameKey { get; private set; }
	public int ContinentId { get; private set; }
	public float XPosition { get; private set; }
	public float YPosition { get; private set; }
	public float ZPosition { get; private set; }
	public int LocationId { get; private set; }
}
