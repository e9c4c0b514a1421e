/// <summary>
/// The UnOwnDia and OwnDia amounts for one day, with an IsRewarded flag that starts false.
/// </summary>
public class Day30DiaReward
{
	public Day30DiaReward(int nDay, int nUnOwnDia, int nOwnDia)
	{
		this.Day = nDay;
		this.UnOwnDia = nUnOwnDia;
		this.OwnDia = nOwnDia;
		this.IsRewarded = false;
	}
	
	public int Day { get; private set; }
	public int UnOwnDia { get; private set; }
	public int OwnDia { get; private set; }
	public bool IsRewarded { get; set; }
}
