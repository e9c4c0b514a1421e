public class EssenceExchangeRoundEntry
{
}
