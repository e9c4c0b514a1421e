/*
 * Holds the main quest id whose objective was completed.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBMainQuestObjectiveCompletedEventBody : Body
	{
		public int mainQuestId;
	}
}
