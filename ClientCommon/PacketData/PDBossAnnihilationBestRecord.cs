namespace ClientCommon.PacketData
{
	public class PDBossAnnihilationBestRecord
	{
	}
}
