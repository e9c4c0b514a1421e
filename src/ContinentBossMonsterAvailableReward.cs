/// <summary>
/// Holds one item a continent boss may give, keyed by continent and reward number; every value is
/// fixed at construction.
/// </summary>
public class ContinentBossMonsterAvailableReward
{
	public ContinentBossMonsterAvailableReward(int nContinentId, int nRewardNo, int nItemId) {
        this.ContinentId = nContinentId;
		this.RewardNo = nRewardNo;
		this.ItemId = nItemId;
	}
	
	public int ContinentId { get; private set; }
	public int RewardNo { get; private set; }
    public int ItemId { get; private set; }
}
