public class ExpDungeonAvailableReward
{
}
