/*
 * PDMonsterInstance subtype for trade ship objects, adding objectId and stepId.
 */
namespace ClientCommon.PacketData
{
	public class PDTradeShipObjectInstance : PDMonsterInstance
	{
		public int objectId;
		public int stepId;
	}
}
