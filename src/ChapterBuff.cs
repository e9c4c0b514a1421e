/// <summary>
/// Chapter-tagged buff that passes the attribute id and value to BaseBuff, with 0f as its third
/// argument.
/// </summary>
public class ChapterBuff : BaseBuff
{
    public ChapterBuff(int nChapterId, int nAttrId, float fVal) : base(nAttrId, fVal, 0f)
    {
        ChapterId = nChapterId;
    }

    public int ChapterId { get; private set; }
}
