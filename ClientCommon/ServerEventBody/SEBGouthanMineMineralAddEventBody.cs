/*
 * Holds an array of mineral instances added to the mine.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBGouthanMineMineralAddEventBody : Body
	{
		public PDGouthanMineMineralInstance[] mineralInsts;
	}
}
