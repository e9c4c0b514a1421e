/*
 * Command names a constellation, step, cycle and entry by int; the response reports gold and
 * starEssense balances, a success flag and failPoint, and carries cycle and entryId fields named
 * the same as the command's.
 */
namespace ClientCommon.CommandBody
{
	public class AcquireConstellationCommandBody : Body
	{
		public int constellationId;
		public int step;
		public int cycle;
		public int entryId;
	}

	public class AcquireConstellationResponseBody : Body
	{
		public long ownGold;
		public long unOwnGold;
		public long starEssense;
		public bool isSuccess;
		public int cycle;
		public int entryId;
		public int failPoint;
	}
}
