/*
 * Request is empty; the reply returns overall and own best records as separate arrays, with
 * playCount and abnormalPlayRewarded.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ExpDungeonInfoCommandBody : Body
	{
	}

	public class ExpDungeonInfoResponseBody : Body
	{
		public bool abnormalPlayRewarded;
		public PDDungeonBestRecord[] bestRecords;
		public PDDungeonBestRecord[] myBestRecords;
		public int playCount;
	}
}
