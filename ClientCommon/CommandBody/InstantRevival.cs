/*
 * Empty command; the response returns date, hp, a PDVector3 position, rotationY and a float
 * revivalInvincibilityRemainingTime that is kept apart from the DateTime date.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class InstantRevivalCommandBody : Body
	{
	}

	public class InstantRevivalResponseBody : Body
	{
		public DateTime date;
		public int hp;
		public PDVector3 position;
		public float revivalInvincibilityRemainingTime;
		public float rotationY;
	}
}
