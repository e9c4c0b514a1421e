/*
 * Pairs the dropped object record with the dropping monster's id.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBMonsterDropEventBody : Body
	{
		public PDDropObject dropObject;
		public long monsterInstanceId;
	}
}
