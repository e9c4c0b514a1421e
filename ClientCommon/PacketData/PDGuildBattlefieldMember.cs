using System;

namespace ClientCommon.PacketData
{
	public class PDGuildBattlefieldMember
	{
		public System.Guid campId;
		public int id;
		public int killCount;
		public string name;
		public int point;
		public System.DateTimeOffset pointUpdateTime;
	}
}
