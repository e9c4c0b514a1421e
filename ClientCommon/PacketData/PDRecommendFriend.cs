/*
 * A suggested friend: account hero ID, hero, level, name, tradition.
 */
namespace ClientCommon.PacketData
{
	public class PDRecommendFriend
	{
		public int accountHeroId;
		public int heroId;
		public int level;
		public string name;
		public int tradition;
	}
}
