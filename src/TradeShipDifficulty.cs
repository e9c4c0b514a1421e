/// <summary>
/// Settings for one Tradition level of the trade ship, plus a BestPoint value that starts at 0.
/// </summary>
public class TradeShipDifficulty
{
    public TradeShipDifficulty(int nTradition, int nRecommendPower, int nExp, int nOwnGold)
    {
        Tradition = nTradition;
        RecommendPower = nRecommendPower;
        Exp = nExp;
        OwnGold = nOwnGold;
    }

    public int Tradition { get; private set; }
    public int RecommendPower { get; private set; }
    public int Exp { get; private set; }
    public int OwnGold { get; private set; }
    public int BestPoint { get; private set; }

    /// <summary>
    /// Overwrites BestPoint as given, even when the new value is lower than the current one.
    /// </summary>
    public void SetBestPoint(int nBestPoint)
    {
        BestPoint = nBestPoint;
    }
}
