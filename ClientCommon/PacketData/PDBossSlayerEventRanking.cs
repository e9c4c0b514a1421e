namespace ClientCommon.PacketData
{
	public class PDBossSlayerEventRanking
	{
	}
}
