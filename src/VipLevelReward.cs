public class VipLevelReward
{
}
