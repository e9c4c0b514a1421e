/// <summary>
/// Holds the settings of the Cursed Dock dungeon: entry rules, timing, rewards, start and end
/// points and the RewardPick values for picking 2, 3, 4 or all rewards. Its four lists start empty
/// and the NPC starts null, so all of them are filled after construction. PlayCount is the only
/// value changed through methods. PlayCountOfLastDate and CursedDockNpc have public setters; the
/// other values are fixed once the constructor has run.
/// </summary>
public class CursedDock
{
	public CursedDock(int nRequiredMainQuestId, int nEnterCount, int nMaxMemberCount, int nStartDelayTime, int nLimitTime, int nRewardDuration,
		int nExp, int nOwnGold, float fStartXPosition, float fStartYPosition, float fStartZPosition, float fStartRadius, float fEndXPosition, float fEndYPosition, float fEndZPosition, int nLocationId,
        int nRequiredMountTier, int nRewardPick2UnOwnDia, int nRewardPick3UnOwnDia, int nRewardPick4UnOwnDia, int nRewardPickAllUnOwnDia)
	{
		this.RequiredMainQuestId = nRequiredMainQuestId;
		this.EnterCount = nEnterCount;
		this.MaxMemberCount = nMaxMemberCount;
		this.StartDelayTime = nStartDelayTime;
		this.LimitTime = nLimitTime;
		this.RewardDuration = nRewardDuration;
		this.Exp = nExp;
		this.OwnGold = nOwnGold;
		this.StartXPosition = fStartXPosition;
		this.StartYPosition = fStartYPosition;
		this.StartZPosition = fStartZPosition;
		this.StartRadius = fStartRadius;
		this.EndXPosition = fEndXPosition;
		this.EndYPosition = fEndYPosition;
		this.EndZPosition = fEndZPosition;
        this.LocationId = nLocationId;
        this.RequiredMountTier = nRequiredMountTier;
        this.RewardPick2UnOwnDia = nRewardPick2UnOwnDia;
        this.RewardPick3UnOwnDia = nRewardPick3UnOwnDia;
        this.RewardPick4UnOwnDia = nRewardPick4UnOwnDia;
        this.RewardPickAllUnOwnDia = nRewardPickAllUnOwnDia;
		this.CursedDockClearGradeList = new System.Collections.Generic.List<CursedDockClearGrade>();
		this.CursedDockWayPointList = new System.Collections.Generic.List<CursedDockWayPoint>();
        this.CursedDockAvailableRewardList = new System.Collections.Generic.List<CursedDockAvailableReward>();
		// Parties for this dungeon; like the other lists, it starts empty.
		this.CursedDockDungeonParty = new System.Collections.Generic.List<DungeonParty>();
	}
	
	public int RequiredMainQuestId { get; private set; }
	public int EnterCount { get; private set; }
	public int MaxMemberCount { get; private set; }
	public int StartDelayTime { get; private set; }
	public int LimitTime { get; private set; }
	public int RewardDuration { get; private set; }
	public int Exp { get; private set; }
	public int OwnGold { get; private set; }
	public float StartXPosition { get; private set; }
	public float StartYPosition { get; private set; }
	public float StartZPosition { get; private set; }
	public float StartRadius { get; private set; }
	public float EndXPosition { get; private set; }
	public float EndYPosition { get; private set; }
	public float EndZPosition { get; private set; }
    /// <summary>
    /// Not set in the constructor, so it starts at 0; only SetCursedDockPlayCount and
    /// AddCursedDockPlayCount change it.
    /// </summary>
    public int PlayCount { get; private set; }
    public int LocationId { get; private set; }
    public int RequiredMountTier { get; private set; }
    public int RewardPick2UnOwnDia { get; private set; }
    public int RewardPick3UnOwnDia { get; private set; }
    public int RewardPick4UnOwnDia { get; private set; }
    public int RewardPickAllUnOwnDia { get; private set; }
    /// <summary>
    /// Has a public setter, unlike most properties here; no method of this class reads or updates
    /// it.
    /// </summary>
    public int PlayCountOfLastDate { get; set; }
	/// <summary>
	/// Null until assigned, since the constructor does not set it.
	/// </summary>
	public CursedDockNpc CursedDockNpc { get; set; }
	public System.Collections.Generic.List<CursedDockClearGrade> CursedDockClearGradeList { get; private set; }
	public System.Collections.Generic.List<CursedDockWayPoint> CursedDockWayPointList { get; private set; }
    public System.Collections.Generic.List<CursedDockAvailableReward> CursedDockAvailableRewardList { get; private set; }
	public System.Collections.Generic.List<DungeonParty> CursedDockDungeonParty { get; private set; }

	/// <summary>
	/// Overwrites the play count with the given value without comparing it to EnterCount;
	/// AddCursedDockPlayCount then counts up from it.
	/// </summary>
	public void SetCursedDockPlayCount(int value)
	{
		this.PlayCount = value;
	}

	/// <summary>
	/// Adds one play; with PlayCount 2 the result is 3. Nothing here caps it at EnterCount.
	/// </summary>
	public void AddCursedDockPlayCount()
	{
		this.PlayCount++;
	}
}
