/*
 * Request is empty; the reply returns recommendFriends as a PDRecommendFriend array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FriendRecommendListCommandBody : Body
	{
	}

	public class FriendRecommendListResponseBody : Body
	{
		public PDRecommendFriend[] recommendFriends;
	}
}
