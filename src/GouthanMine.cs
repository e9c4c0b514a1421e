/*
 * Holds the mine's fixed setup (required main quest, start and safe-zone areas each given as a
 * centre point plus radius, location, and whether PK is enabled) together with mutable mining
 * counters. It also holds three lists: minerals, mineral placements and event schedules. The
 * constructor sets the setup once and creates each list empty. Callers fill the lists through the
 * getters, because only the list references themselves can't be replaced.
 */
using System.Collections.Generic;

public class GouthanMine
{
    public int RequiredMainQuestId { get; private set; }
    /// <summary>
    /// Unlike the setup properties, this one has a public setter, so outside code can change the
    /// count after construction.
    /// </summary>
    public int MiningCount { get; set; }
    public float StartXPosition { get; private set; }
    public float StartYPosition { get; private set; }
    public float StartZPosition { get; private set; }
    public float StartRadius { get; private set; }
    public float SafezoneXPosition { get; private set; }
    public float SafezoneYPosition { get; private set; }
    public float SafezoneZPosition { get; private set; }
    public float SafezoneRadius { get; private set; }
    public int LocationId { get; private set; }
    public bool PkEnabled { get; private set; }

    /// <summary>
    /// Also publicly settable, and no code in this class relates it to MiningCount.
    /// </summary>
    public int MiningCountOfLastDate { get; set; }
    public List<GouthanMineMineral> GouthanMineMineralList { get; private set; }
    public List<GouthanMineMineralArrange> GouthanMineMineralArrangeList { get; private set; }
    public List<GouthanMineEventSchedule> GouthanMineEventScheduleList { get; private set; }

    public GouthanMine(int nRequiredMainQuestId, int nMiningCount, float fStartXPosition, float fStartYPosition, float fStartZPosition, float fStartRadius, float fSafezoneXPosition, float fSafezoneYPosition, float fSafezoneZPosition, float fSafezoneRadius, int nLocationId, bool bPkEnabled)
    {
        RequiredMainQuestId = nRequiredMainQuestId;
        MiningCount = nMiningCount;
        StartXPosition = fStartXPosition;
        StartYPosition = fStartYPosition;
        StartZPosition = fStartZPosition;
        StartRadius = fStartRadius;
        SafezoneXPosition = fSafezoneXPosition;
        SafezoneYPosition = fSafezoneYPosition;
        SafezoneZPosition = fSafezoneZPosition;
        SafezoneRadius = fSafezoneRadius;
        LocationId = nLocationId;
        PkEnabled = bPkEnabled;

        GouthanMineMineralList = new List<GouthanMineMineral>();
        GouthanMineMineralArrangeList = new List<GouthanMineMineralArrange>();
        GouthanMineEventScheduleList = new List<GouthanMineEventSchedule>();
    }
}
