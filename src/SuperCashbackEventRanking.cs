/// <summary>
/// Pairs a ranking position with a float cashback rate, both set once at construction.
/// </summary>
public class SuperCashbackEventRanking
{
    public SuperCashbackEventRanking(int nRanking, float fCashbackRate)
    {
        Ranking = nRanking;
        CashbackRate = fCashbackRate;
    }

    public int Ranking { get; private set; }
    public float CashbackRate { get; private set; }
}
