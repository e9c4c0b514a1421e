/*
 * A level ranking row; it holds both an int heroLevel and a long level.
 */
namespace ClientCommon.PacketData
{
	public class PDLevelRanking
	{
		public int accountHeroId;
		public int costumeId;
		public bool costumeVisible;
		public int heroId;
		public int heroLevel;
		public long level;
		public int mountTier;
		public string name;
		public int ranking;
		public int tradition;
	}
}
