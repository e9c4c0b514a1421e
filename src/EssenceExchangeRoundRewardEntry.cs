public class EssenceExchangeRoundRewardEntry
{
}
