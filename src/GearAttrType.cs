/// <summary>
/// The kinds of a gear attribute (GearAttr.Type): base, option and blessing.
/// </summary>
public static class GearAttrType
{
	public const int BASE = 1;
	public const int OPTION = 2;
	public const int BLESS = 3;
}
