/*
 * Reports the dropped object, a member id, that member's dice number and myDiceNumber.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBPartyDropObjectAcquiredEventBody : Body
	{
		public int diceNumber;
		public PDDropObject dropObject;
		public int memberId;
		public int myDiceNumber;
	}
}
