/*
 * Request is empty; the reply returns a PDFriend friends array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FriendListCommandBody : Body
	{
	}

	public class FriendListResponseBody : Body
	{
		public PDFriend[] friends;
	}
}
