/*
 * Request is empty; the reply returns records as a PDFieldOfHonorBattleRecord array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FieldOfHonorBattleRecordListCommandBody : Body
	{
	}

	public class FieldOfHonorBattleRecordListResponseBody : Body
	{
		public PDFieldOfHonorBattleRecord[] records;
	}
}
