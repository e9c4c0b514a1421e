/*
 * Uses count star essense pockets from a slot; the reply gives a long starEssense.
 */
namespace ClientCommon.CommandBody
{
	public class UseStarEssensePocketCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseStarEssensePocketResponseBody : Body
	{
		public long starEssense;
	}
}
