/*
 * A hero's damage total on a monster, with the DateTime of its update.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDMonsterDamage
	{
		public int accountHeroId;
		public int damage;
		public string name;
		public DateTime updateTime;
	}
}
