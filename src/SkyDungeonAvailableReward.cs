public class SkyDungeonAvailableReward
{
}
