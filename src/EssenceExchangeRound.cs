public class EssenceExchangeRound
{
}
