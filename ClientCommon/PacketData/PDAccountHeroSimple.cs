/*
 * Short hero record: ids, name, level, face, battle power, location and tradition.
 */
namespace ClientCommon.PacketData
{
	public class PDAccountHeroSimple
	{
		public int battlePower;
		public int faceId;
		public int heroId;
		public int id;
		public int level;
		public int locationId;
		public string name;
		public int tradition;
	}
}
