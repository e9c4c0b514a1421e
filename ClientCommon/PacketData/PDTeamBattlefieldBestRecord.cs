namespace ClientCommon.PacketData
{
	public class PDTeamBattlefieldBestRecord
	{
	}
}
