/*
 * Request gives an accountHeroId and an int type; the reply returns a friends array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FriendAddCommandBody : Body
	{
		public int accountHeroId;
		public int type;
	}

	public class FriendAddResponseBody : Body
	{
		public PDFriend[] friends;
	}
}
