/*
 * Command sends a long party instanceId; the response returns the accepted and autoAccept flags,
 * distributionType, instanceId, masterId and a members array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PartyApplyCommandBody : Body
	{
		public long instanceId;
	}

	public class PartyApplyResponseBody : Body
	{
		public bool accepted;
		public bool autoAccept;
		public int distributionType;
		public long instanceId;
		public int masterId;
		public PDAccountHeroSimple[] members;
	}
}
