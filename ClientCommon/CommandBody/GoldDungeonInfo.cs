/*
 * Request is empty; the reply matches ExpDungeonInfo's without abnormalPlayRewarded: best records
 * and playCount.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GoldDungeonInfoCommandBody : Body
	{
	}

	public class GoldDungeonInfoResponseBody : Body
	{
		public PDDungeonBestRecord[] bestRecords;
		public PDDungeonBestRecord[] myBestRecords;
		public int playCount;
	}
}
