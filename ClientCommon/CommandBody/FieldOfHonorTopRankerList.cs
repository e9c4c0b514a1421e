/*
 * Request is empty; the reply returns myRanking and a rankers array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FieldOfHonorTopRankerListCommandBody : Body
	{
	}

	public class FieldOfHonorTopRankerListResponseBody : Body
	{
		public int myRanking;
		public PDFieldOfHonorRanker[] rankers;
	}
}
