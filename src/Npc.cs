/// <summary>
/// An npc and where it stands.
/// </summary>
public class Npc
{
	/// <summary>
	/// Both the name and the description are read from Config.instance.Dic using the key arguments,
	/// so each follows its dictionary entry.
	/// </summary>
	public Npc(int nNpcId, string sName, string sNameKey, string sDescription, string sDescriptionKey, int nContinentId, float fXPosition, float fYPosition, float fZPosition, float fYRotation)
	{
		NpcId = nNpcId;
		Name = Config.instance.Dic[sNameKey];
		Description = Config.instance.Dic[sDescriptionKey];
		ContinentId = nContinentId;
		// The placement is kept as three separate position floats, and YRotation is the only
		// rotation stored.
		XPosition = fXPosition;
		YPosition = fYPosition;
		ZPosition = fZPosition;
		YRotation = fYRotation;
	}

	public int NpcId { get; private set; }
	public string Name { get; private set; }
	public string Description { get; private set; }
	public int ContinentId { get; private set; }
	public float XPosition { get; private set; }
	public float YPosition { get; private set; }
	public float ZPosition { get; private set; }
	public float YRotation { get; private set; }
}
