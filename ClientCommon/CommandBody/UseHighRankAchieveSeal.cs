/*
 * Uses count high-rank achieve seals from a slot; the reply gives achievePoint, without a date.
 */
namespace ClientCommon.CommandBody
{
	public class UseHighRankAchieveSealCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseHighRankAchieveSealResponseBody : Body
	{
		public int achievePoint;
	}
}
