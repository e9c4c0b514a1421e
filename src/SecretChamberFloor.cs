public class SecretChamberFloor
{
}
