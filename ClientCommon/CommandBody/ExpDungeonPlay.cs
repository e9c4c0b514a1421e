/*
 * Request is empty; the reply returns a DateTime date and myAccountHero.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ExpDungeonPlayCommandBody : Body
	{
	}

	public class ExpDungeonPlayResponseBody : Body
	{
		public DateTime date;
		public PDAccountHero myAccountHero;
	}
}
