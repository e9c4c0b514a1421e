/*
 * Pairs a gold dungeon id and tradition with a recommended power. It holds a reward list that
 * starts empty and is filled by callers, since only the list reference is read-only.
 */
using System.Collections.Generic;

public class GoldDungeonDifficulty
{
    public int GoldDungeonId { get; private set; }
    public int Tradition { get; private set; }
    public int RecommandPower { get; private set; }

    public List<GoldDungeonAvailableReward> GoldDungeonAvailableRewardList { get; private set; }

    public GoldDungeonDifficulty(int nGoldDungeonId, int nTradition, int nRecommandPower)
    {
        GoldDungeonId = nGoldDungeonId;
        Tradition = nTradition;
        RecommandPower = nRecommandPower;
        GoldDungeonAvailableRewardList = new List<GoldDungeonAvailableReward>();
    }
}
