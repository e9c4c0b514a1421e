/*
 * Names who acquired a dropped object and carries its PDDropObject.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBAnkouTombDropObjectAcquiredEventBody : Body
	{
		public string accountHeroName;
		public PDDropObject dropObject;
	}
}
