/// <summary>
/// What completing a continent's monster book gives.
/// </summary>
public class MonsterBookContinentBuff : BaseBuff
{
	public MonsterBookContinentBuff(int nContinentId, int nAttrId, float fValue) : base(nAttrId, fValue, 0f)
	{
	}
}
