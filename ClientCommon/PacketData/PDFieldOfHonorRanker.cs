/*
 * A ranked hero with looks, level and equipped gears as a PDAccountHeroGear array; battlePower is
 * an int here but a long in PDFieldOfHonorRanking.
 */
namespace ClientCommon.PacketData
{
	public class PDFieldOfHonorRanker
	{
		public int accountHeroId;
		public int battlePower;
		public int costumeId;
		public bool costumeVisible;
		public PDAccountHeroGear[] equippedGears;
		public int faceId;
		public int heroId;
		public int level;
		public int mountTier;
		public string name;
		public int ranking;
		public int tradition;
	}
}
