/*
 * PDMonsterInstance with the trade ship step it belongs to.
 */
namespace ClientCommon.PacketData
{
	public class PDTradeShipMonsterInstance : PDMonsterInstance
	{
		public int stepId;
	}
}
