/// <summary>
/// A tip shown while loading.
/// </summary>
public class GameTip
{
	public GameTip(int nTipNo, string sDescription, string sDescriptionKey, string sImageName)
	{
		TipNo = nTipNo;
		Description = Config.instance.Dic[sDescriptionKey];
		DescriptionKey = sDescriptionKey;
		ImageName = sImageName;
	}

	public int TipNo { get; private set; }
	public string Description { get; private set; }
	public string DescriptionKey { get; private set; }
	public string ImageName { get; private set; }
}
