/// <summary>
/// Pairs a Tradition value with a recommended power, both fixed at construction, plus a best-damage
/// value that starts at zero and is overwritten by SetBestDamage.
/// </summary>
public class BossAnnihilationDifficulty
{
    public BossAnnihilationDifficulty(int nTradition, int nRecommendPower)
    {
        Tradition = nTradition;
        RecommendPower = nRecommendPower;
    }

    public int Tradition { get; private set; }

    public int RecommendPower { get; private set; }

    public int BestDamage { get; private set; }

    public void SetBestDamage(int nBestDamage)
    {
        BestDamage = nBestDamage;
    }
}
