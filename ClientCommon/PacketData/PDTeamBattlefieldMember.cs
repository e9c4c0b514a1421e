/*
 * A team battlefield member's team number, kills, points and the DateTimeOffset of its last point
 * change.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDTeamBattlefieldMember
	{
		public int id;
		public int killCount;
		public string name;
		public int point;
		public DateTimeOffset pointUpdateTime;
		public int teamNo;
	}
}
