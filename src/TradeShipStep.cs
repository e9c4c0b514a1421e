public class TradeShipStep
{
}
