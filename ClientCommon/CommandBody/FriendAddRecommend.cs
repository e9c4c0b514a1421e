/*
 * Request lists several hero ids; the reply returns addedFriends rather than FriendAdd's friends
 * field.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FriendAddRecommendCommandBody : Body
	{
		public int[] friendAccountHeroIds;
	}

	public class FriendAddRecommendResponseBody : Body
	{
		public PDFriend[] addedFriends;
	}
}
