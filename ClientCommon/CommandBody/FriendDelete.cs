/*
 * Request names the accountHeroId to remove; the reply returns a friends array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FriendDeleteCommandBody : Body
	{
		public int accountHeroId;
	}

	public class FriendDeleteResponseBody : Body
	{
		public PDFriend[] friends;
	}
}
