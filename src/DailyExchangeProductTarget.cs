/// <summary>
/// What one daily exchange product gives: amounts of Tradition, Exp, OwnGold, StarEssense and
/// Heart, keyed by product id and fixed at construction.
/// </summary>
public class DailyExchangeProductTarget
{
	public DailyExchangeProductTarget(int nProductId, int nTradition, int nExp, int nOwnGold, int nStarEssense, int nHeart)
	{
		this.ProductId = nProductId;
		this.Tradition = nTradition;
		this.Exp = nExp;
		this.OwnGold = nOwnGold;
		this.StarEssense = nStarEssense;
		this.Heart = nHeart;
	}
	
	public int ProductId { get; private set; }
	public int Tradition { get; private set; }
	public int Exp { get; private set; }
	public int OwnGold { get; private set; }
	public int StarEssense { get; private set; }
	public int Heart { get; private set; }
}
