/// <summary>
/// A tip shown while loading.
/// </summary>
public class GameTip
{
	public GameTip(int nTipNo, string sDescription, string sDescriptionKey, string sImageName)
	{
		Description = Config.instance.Dic[sDescriptionKey];
	}

	public string Description { get; private set; }
}
