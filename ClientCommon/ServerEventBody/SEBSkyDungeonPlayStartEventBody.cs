/*
 * Holds the monster instances array at sky dungeon play start.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBSkyDungeonPlayStartEventBody : Body
	{
		public PDMonsterInstance[] monsters;
	}
}
