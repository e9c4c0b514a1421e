public class FieldOfHonorRankingRewardItem
{
}
