/// <summary>
/// An item offered as a Cursed Dock reward, given by reward number and item id.
/// </summary>
public class CursedDockAvailableReward
{
	public CursedDockAvailableReward(int nRewardNo, int nItemId)
	{
		this.RewardNo = nRewardNo;
        this.ItemId = nItemId;
	}
	
	public int RewardNo { get; private set; }
    public int ItemId { get; private set; }
}
