/*
 * By-name form of FriendAdd: a name and type go in, friends come out.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FriendAddToNameCommandBody : Body
	{
		public string name;
		public int type;
	}

	public class FriendAddToNameResponseBody : Body
	{
		public PDFriend[] friends;
	}
}
