/*
 * A battlefield member's camp Guid, kills, points and the DateTimeOffset of its last point change.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDGuildBattlefieldMember
	{
		public Guid campId;
		public int id;
		public int killCount;
		public string name;
		public int point;
		public DateTimeOffset pointUpdateTime;
	}
}
