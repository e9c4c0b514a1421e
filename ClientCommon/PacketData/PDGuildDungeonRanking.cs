/*
 * A guild dungeon ranking row of hero ID, name and damage.
 */
namespace ClientCommon.PacketData
{
	public class PDGuildDungeonRanking
	{
		public int accountHeroId;
		public int damage;
		public string name;
		public int ranking;
	}
}
