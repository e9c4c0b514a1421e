/*
 * One round entry: received flag, essence count used and monster character id.
 */
namespace ClientCommon.PacketData
{
	public class PDAccountHeroEssenceExchangeRoundEntry
	{
		public bool received;
		public int useEssenceCount;
		public int monsterCharacterId;
	}
}
