/*
 * Training date change body: a DateTime date, remaining time and turn.
 */
using System;

namespace ClientCommon.ServerEventBody
{
	public class SEBActualTrainingDateChangeEventBody : Body
	{
		public DateTime date;
		public float remainingTime;
		public int turn;
	}
}
