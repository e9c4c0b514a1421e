/// <summary>
/// What a VIP level gives.
/// </summary>
public class VipLevelBuff : BaseBuff
{
	public VipLevelBuff(int nVipLevel, int nAttrId, float fValue) : base(nAttrId, fValue, 0f)
	{
	}
}
