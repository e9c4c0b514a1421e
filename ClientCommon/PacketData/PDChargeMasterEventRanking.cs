namespace ClientCommon.PacketData
{
	public class PDChargeMasterEventRanking
	{
	}
}
