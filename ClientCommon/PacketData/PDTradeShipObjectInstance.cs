namespace ClientCommon.PacketData
{
	public class PDTradeShipObjectInstance
	{
		public long instanceId;
		public int monsterCharacterId;
		public int objectId;
		public PDVector3 position;
	}
}
