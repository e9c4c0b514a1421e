/*
 * A camp's Guid id and name; PDGuildBattlefieldMember refers to it through campId.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDGuildBattlefieldCamp
	{
		public string name;
		public Guid id;
	}
}
