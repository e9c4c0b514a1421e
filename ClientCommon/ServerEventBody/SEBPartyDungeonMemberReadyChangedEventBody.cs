/*
 * Pairs a member id with its new ready flag.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBPartyDungeonMemberReadyChangedEventBody : Body
	{
		public int memberId;
		public bool ready;
	}
}
