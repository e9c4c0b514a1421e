/*
 * Training exit body holding only a continentId.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBActualTrainingExitEventBody : Body
	{
		public int continentId;
	}
}
