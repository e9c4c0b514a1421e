/*
 * Command sends a turn number; the response echoes a turn alongside dia, a DateTime and a float
 * remainingTime, then returns the caller's hero separately from arrays of other heroes, monster
 * instances and drop objects.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ActualTrainingEnterCommandBody : Body
	{
		public int turn;
	}

	public class ActualTrainingEnterResponseBody : Body
	{
		public int turn;
		public int dia;
		public DateTime date;
		public float remainingTime;
		public PDAccountHero myAccountHero;
		public PDAccountHero[] accountHeroes;
		public PDMonsterInstance[] monsters;
		public PDDropObject[] dropObjects;
	}
}
