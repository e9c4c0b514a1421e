/*
 * A gold ranking row, with gold as a long beside the hero's appearance fields.
 */
namespace ClientCommon.PacketData
{
	public class PDGoldRanking
	{
		public int accountHeroId;
		public int costumeId;
		public bool costumeVisible;
		public long gold;
		public int heroId;
		public int heroLevel;
		public int mountTier;
		public string name;
		public int ranking;
		public int tradition;
	}
}
