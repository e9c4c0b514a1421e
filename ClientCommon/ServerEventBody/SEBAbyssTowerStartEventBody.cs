/*
 * Abyss tower start body listing the monsters as PDMonsterInstance.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBAbyssTowerStartEventBody : Body
	{
		public PDMonsterInstance[] monsters;
	}
}
