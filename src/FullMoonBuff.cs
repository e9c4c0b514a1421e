/// <summary>
/// A full moon buff: its name, color and what it gives.
/// </summary>
public class FullMoonBuff
{
	public FullMoonBuff(int nBuffId, string sName, string sNameKey, string sDescription, string sDescriptionKey, string sColor, int nAttrId, float fValue)
	{
		BuffId = nBuffId;
		Name = Config.instance.Dic[sNameKey];
		Description = Config.instance.Dic[sDescriptionKey];
		Color = sColor;
		AttrId = nAttrId;
		Value = fValue;
	}

	public int BuffId { get; private set; }
	public string Name { get; private set; }
	public string Description { get; private set; }
	public string Color { get; private set; }
	public int AttrId { get; private set; }
	public float Value { get; private set; }
}
