public class FirstChargeEvent
{
}
