/// <summary>
/// What a completed monster book entry gives.
/// </summary>
public class MonsterBookBuff : BaseBuff
{
	public MonsterBookBuff(int nMonsterCharacterId, int nAttrId, float fValue) : base(nAttrId, fValue, 0f)
	{
	}
}
