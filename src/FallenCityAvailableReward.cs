public class FallenCityAvailableReward
{
}
