/*
 * Same shape as ExpDungeonPlay: an empty request, and a reply with date and myAccountHero.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GoldDungeonPlayCommandBody : Body
	{
	}

	public class GoldDungeonPlayResponseBody : Body
	{
		public DateTime date;
		public PDAccountHero myAccountHero;
	}
}
