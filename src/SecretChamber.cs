public class SecretChamber
{
}
