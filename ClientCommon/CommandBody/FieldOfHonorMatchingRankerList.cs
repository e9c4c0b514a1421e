/*
 * Request is empty; the reply returns myRanking, rankers and abnormalPlayLogRewarded, spelled with
 * Log unlike the other info replies.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FieldOfHonorMatchingRankerListCommandBody : Body
	{
	}

	public class FieldOfHonorMatchingRankerListResponseBody : Body
	{
		public bool abnormalPlayLogRewarded;
		public int myRanking;
		public PDFieldOfHonorRanker[] rankers;
	}
}
