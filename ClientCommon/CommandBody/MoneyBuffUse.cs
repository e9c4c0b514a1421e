/*
 * Command sends a buffId; the response reports usedDia, usedGold and usedOwnGold.
 */
namespace ClientCommon.CommandBody
{
	public class MoneyBuffUseCommandBody : Body
	{
		public int buffId;
	}

	public class MoneyBuffUseResponseBody : Body
	{
		public int usedDia;
		public long usedGold;
		public long usedOwnGold;
	}
}
