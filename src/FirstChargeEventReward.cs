public class FirstChargeEventReward
{
}
