/// <summary>
/// Passes the attribute id and value to BaseBuff with 0 as the third argument, and also keeps both
/// values here.
/// </summary>
public class GuildBattlefieldWinnerBuff : BaseBuff
{
    public int AttrId { get; private set; }
    public float Value { get; private set; }

    public GuildBattlefieldWinnerBuff(int nAttrId, float fValue) : base(nAttrId, fValue, 0f)
    {
        AttrId = nAttrId;
        Value = fValue;
    }
}
