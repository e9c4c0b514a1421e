/*
 * Describes the party: its instance id, master id, member list, distribution type and auto-accept
 * setting.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBPartyApplicationAcceptedEventBody : Body
	{
		public bool autoAccept;
		public int distributionType;
		public int masterId;
		public PDAccountHeroSimple[] members;
		public long partyInstanceId;
	}
}
