/*
 * Uses count high-rank fame seals from a slot; the reply gives famePoint, without a date.
 */
namespace ClientCommon.CommandBody
{
	public class UseHighRankFameSealCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseHighRankFameSealResponseBody : Body
	{
		public int famePoint;
	}
}
