namespace ClientCommon.PacketData
{
	public class PDTradeShipMonsterInstance : PDMonsterInstance
	{
	}
}
