/// <summary>
/// An element gear can carry.
/// </summary>
public class Elemental
{
	public Elemental(int nElementalId, string sName, string sNameKey)
	{
		ElementalId = nElementalId;
		Name = Config.instance.Dic[sNameKey];
	}

	public int ElementalId { get; private set; }
	public string Name { get; private set; }
}
