/*
 * Ankou tomb exit body holding only a continentId.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBAnkouTombExitEventBody : Body
	{
		public int continentId;
	}
}
