namespace ClientCommon.PacketData
{
	public class PDGuildBattlefieldStatueEquippedGear
	{
		public int enchantLevel;
		public int gearId;
		public int slotId;
	}
}
