namespace ClientCommon.PacketData
{
	public class PDCursedDockMonsterInstance : PDMonsterInstance
	{
	}
}
