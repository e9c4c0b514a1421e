namespace ClientCommon.PacketData
{
	public class PDSecretChamberPortal
	{
	}
}
