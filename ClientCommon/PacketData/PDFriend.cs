/*
 * A friend entry: hero identity, online flag, location, a registration DateTime and a type int.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDFriend
	{
		public int accountHeroId;
		public int battlePower;
		public int faceId;
		public int heroId;
		public bool isOnline;
		public int level;
		public int locationId;
		public string name;
		public DateTime regTime;
		public int tradition;
		public int type;
	}
}
