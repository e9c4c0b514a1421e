public class SecretChamberFloorPortal
{
}
