/*
 * Request gives a dungeonId; the reply returns a long instanceId, monsterHp and a rankings array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GuildDungeonInfoCommandBody : Body
	{
		public int dungeonId;
	}

	public class GuildDungeonInfoResponseBody : Body
	{
		public long instanceId;
		public int monsterHp;
		public PDGuildDungeonRanking[] rankings;
	}
}
