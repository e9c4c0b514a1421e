/*
 * A hero's damage and the DateTime it was updated.
 */
using System;

namespace ClientCommon.ServerEventBody
{
	public class SEBBossAnnihilationDamageChangeEventBody : Body
	{
		public int accountHeroId;
		public int damage;
		public DateTime updateTime;
	}
}
