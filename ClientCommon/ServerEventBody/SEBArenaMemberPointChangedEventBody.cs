/*
 * A member's kills, point and the DateTime of its last change.
 */
using System;

namespace ClientCommon.ServerEventBody
{
	public class SEBArenaMemberPointChangedEventBody : Body
	{
		public int id;
		public int killCount;
		public int point;
		public DateTime pointUpdateTime;
	}
}
