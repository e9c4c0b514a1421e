using System.Collections.Generic;

/// <summary>
/// A title, the fame point it needs and what it gives.
/// </summary>
public class Fame
{
	public Fame(int nFameId, int nPoint, string sTitle, string sTitleKey)
	{
		FameId = nFameId;
		Point = nPoint;
		Title = Config.instance.Dic[sTitleKey];
		TitleKey = sTitleKey;
		FameBuffList = new List<BaseBuff>();
	}

	public int FameId { get; private set; }
	public int Point { get; private set; }
	public string Title { get; private set; }
	public string TitleKey { get; private set; }
	public List<BaseBuff> FameBuffList { get; private set; }
}
