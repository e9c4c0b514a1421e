/*
 * Empty command; the response returns memberCount and two PDTeamBattlefieldBestRecord values,
 * bestRecord and myBestRecord.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class TeamBattlefieldInfoCommandBody : Body
	{
	}

	public class TeamBattlefieldInfoResponseBody : Body
	{
		public PDTeamBattlefieldBestRecord bestRecord;
		public int memberCount;
		public PDTeamBattlefieldBestRecord myBestRecord;
	}
}
