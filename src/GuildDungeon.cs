/*
 * Read-only guild dungeon setup: a scene name, a start point with radius, a location id, a spawn
 * monster id, and a reward list. The constructor sets every value once and creates the reward list
 * empty, so entries are added later through the getter; only the list reference is fixed.
 */
using System.Collections.Generic;

public class GuildDungeon
{
    public int DungeonId { get; private set; }
    public string SceneName { get; private set; }
    public float StartXPosition { get; private set; }
    public float StartYPosition { get; private set; }
    public float StartZPosition { get; private set; }
    public float StartRadius { get; private set; }
    public int LocationId { get; private set; }
    public int SpawnMonsterId { get; private set; }

    public List<GuildDungeonAvailableReward> GuildDungeonAvailableRewardList { get; private set; }

    public GuildDungeon(int nDungeonId, string sSceneName, float fStartXPosition, float fStartYPosition, float fStartZPosition, float fStartRadius, int nLocationId, int nSpawnMonsterId)
    {
        DungeonId = nDungeonId;
        SceneName = sSceneName;
        StartXPosition = fStartXPosition;
        StartYPosition = fStartYPosition;
        StartZPosition = fStartZPosition;
        StartRadius = fStartRadius;
        LocationId = nLocationId;
        SpawnMonsterId = nSpawnMonsterId;

        GuildDungeonAvailableRewardList = new List<GuildDungeonAvailableReward>();
    }
}
