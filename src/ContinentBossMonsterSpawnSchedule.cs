/// <summary>
/// Records one spawn time for a continent boss, identified by continent and schedule id; no value
/// can change after construction.
/// </summary>
public class ContinentBossMonsterSpawnSchedule
{
    public ContinentBossMonsterSpawnSchedule(int nContinentId, int nScheduleId, int nSpawnTime) {
        this.ContinentId = nContinentId;
        this.ScheduleId = nScheduleId;
		this.SpawnTime = nSpawnTime;
	}
	
	public int ContinentId { get; private set; }
    public int ScheduleId { get; private set; }
    public int SpawnTime { get; private set; }
}
