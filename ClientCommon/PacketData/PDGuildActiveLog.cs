/*
 * One guild log line; regTime is a string here, while PDFriend keeps it as a DateTime.
 */
namespace ClientCommon.PacketData
{
	public class PDGuildActiveLog
	{
		public string accountHeroName;
		public int damage;
		public int donationCount;
		public int dungeonId;
		public int newMemberGrade;
		public int oldMemberGrade;
		public string regTime;
		public int type;
		public int unOwnGold;
		public int waterOfLife;
	}
}
