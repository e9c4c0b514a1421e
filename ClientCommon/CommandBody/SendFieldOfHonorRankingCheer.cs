/*
 * Command sends targetRanking instead of a hero id; the response has the same three fields as
 * SendCheer's response.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class SendFieldOfHonorRankingCheerCommandBody : Body
	{
		public int targetRanking;
	}

	public class SendFieldOfHonorRankingCheerResponseBody : Body
	{
		public PDAccountHero accountHero;
		public DateTime date;
		public int tagetAccountHeroReceivedCheerCount;
	}
}
