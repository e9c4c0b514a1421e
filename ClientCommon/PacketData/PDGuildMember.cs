/*
 * A guild member's hero data, grade in the guild and logout DateTime.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDGuildMember
	{
		public int accountHeroId;
		public int battlePower;
		public int guildMemberGrade;
		public int heroId;
		public int level;
		public DateTime logoutTime;
		public string name;
		public int tradition;
	}
}
