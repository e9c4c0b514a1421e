/*
 * Reports a member id, kill count, point and the point update time.
 */
using System;

namespace ClientCommon.ServerEventBody
{
	public class SEBTeamBattlefieldMemberPointChangedEventBody : Body
	{
		public int id;
		public int killCount;
		public int point;
		public DateTime pointUpdateTime;
	}
}
