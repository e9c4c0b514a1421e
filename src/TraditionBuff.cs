public class TraditionBuff
{
}
