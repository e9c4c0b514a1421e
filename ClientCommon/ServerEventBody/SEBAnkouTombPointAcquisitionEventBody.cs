/*
 * Ankou tomb body with the acquired point count.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBAnkouTombPointAcquisitionEventBody : Body
	{
		public int acquiredPoint;
	}
}
