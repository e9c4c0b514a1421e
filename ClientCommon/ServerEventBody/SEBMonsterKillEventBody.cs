/*
 * Gives the monster id, a boss flag and the kill date.
 */
using System;

namespace ClientCommon.ServerEventBody
{
	public class SEBMonsterKillEventBody : Body
	{
		public DateTime date;
		public bool isBoss;
		public int monsterId;
	}
}
