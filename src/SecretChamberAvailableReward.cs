public class SecretChamberAvailableReward
{
}
