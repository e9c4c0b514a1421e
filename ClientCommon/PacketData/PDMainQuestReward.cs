/*
 * One main quest reward, holding item, gear and pet fields, each with its instance data.
 */
namespace ClientCommon.PacketData
{
	public class PDMainQuestReward
	{
		public int count;
		public int gearId;
		public PDGearInstance gearInstance;
		public int id;
		public int itemId;
		public int mainQuestId;
		public int petId;
		public PDPetInstance petInstance;
		public int type;
	}
}
