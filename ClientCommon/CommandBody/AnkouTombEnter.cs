/*
 * Empty command; the response returns the caller's hero apart from an array of other heroes, plus
 * a DateTime.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class AnkouTombEnterCommandBody : Body
	{
	}

	public class AnkouTombEnterResponseBody : Body
	{
		public PDAccountHero myAccountHero;
		public PDAccountHero[] accountHeroes;
		public DateTime date;
	}
}
