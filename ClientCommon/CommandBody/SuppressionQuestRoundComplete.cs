/*
 * Command sends a DateTime date and a roundNo; the response returns nextRound as a
 * PDSuppressionQuestRound, plus ownDia.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class SuppressionQuestRoundCompleteCommandBody : Body
	{
		public DateTime date;
		public int roundNo;
	}

	public class SuppressionQuestRoundCompleteResponseBody : Body
	{
		public PDSuppressionQuestRound nextRound;
		public int ownDia;
	}
}
