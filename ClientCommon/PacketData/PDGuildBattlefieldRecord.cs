namespace ClientCommon.PacketData
{
	public class PDGuildBattlefieldRecord
	{
	}
}
