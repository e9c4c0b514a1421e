/*
 * Uses count gold pockets from a slot; the reply gives a long ownGold.
 */
namespace ClientCommon.CommandBody
{
	public class UseGoldPocketCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseGoldPocketResponseBody : Body
	{
		public long ownGold;
	}
}
