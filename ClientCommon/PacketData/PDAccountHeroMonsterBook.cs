/*
 * Monster book count paired with one monster character id.
 */
namespace ClientCommon.PacketData
{
	public class PDAccountHeroMonsterBook
	{
		public int count;
		public int monsterCharacterId;
	}
}
