using System.Collections.Generic;

/// <summary>
/// A floor of the secret chamber: its scene, start point, monster and portals.
/// </summary>
public class SecretChamberFloor
{
	public SecretChamberFloor(int nFloor, string sName, string sNameKey, string sSceneName, float fStartXPosition, float fStartYPosition, float fStartZPosition, float fStartRadius, int nMonsterId)
	{
		Floor = nFloor;
		Name = Config.instance.Dic[sNameKey];
		SceneName = sSceneName;
		MonsterId = nMonsterId;
		SecretChamberFloorPortalList = new List<SecretChamberFloorPortal>();
	}

	public int Floor { get; private set; }
	public string Name { get; private set; }
	public string SceneName { get; private set; }
	public int MonsterId { get; private set; }
	public List<SecretChamberFloorPortal> SecretChamberFloorPortalList { get; private set; }
}
