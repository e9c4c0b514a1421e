/// <summary>
/// Attribute definition whose Name is replaced by the Config.instance.Dic entry for NameKey;
/// BeadLevel divides its WeightingFactor by 10000 for battle power.
/// </summary>
public class Attr {
    public Attr(int nAttrId, string sName, string sNameKey, int nWeightingFactor) {
        this.AttrId = nAttrId;
        this.Name = sName;
        this.NameKey = sNameKey;
        this.WeightingFactor = nWeightingFactor;

        this.Name = Config.instance.Dic[NameKey];
    }

    public int AttrId { get; private set; }

    public string Name { get; private set; }

    public string NameKey { get; private set; }

    public int WeightingFactor { get; private set; }
}
