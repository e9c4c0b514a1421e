public class FieldOfHonorRankingReward
{
}
