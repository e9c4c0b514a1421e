/// <summary>
/// What a tradition gives a hero.
/// </summary>
public class TraditionBuff : BaseBuff
{
	public TraditionBuff(int nHeroId, int nTradition, int nAttrId, float fValue) : base(nAttrId, fValue, 0f)
	{
		HeroId = nHeroId;
		Tradition = nTradition;
	}

	public int HeroId { get; private set; }
	public int Tradition { get; private set; }
}
