/*
 * Empty command; the response reports hp, a float remainingTime, a turn number, a DateTime and a
 * continent id.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class ActualTrainingExitCommandBody : Body
	{
	}

	public class ActualTrainingExitResponseBody : Body
	{
		public int hp;
		public float remainingTime;
		public int turn;
		public DateTime date;
		public int continentId;
	}
}
