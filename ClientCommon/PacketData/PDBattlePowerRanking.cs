/*
 * One battle power ranking row; battlePower is long here, unlike the int in hero records.
 */
namespace ClientCommon.PacketData
{
	public class PDBattlePowerRanking
	{
		public int accountHeroId;
		public long battlePower;
		public int costumeId;
		public bool costumeVisible;
		public int heroId;
		public int heroLevel;
		public int mountTier;
		public string name;
		public int ranking;
		public int tradition;
	}
}
