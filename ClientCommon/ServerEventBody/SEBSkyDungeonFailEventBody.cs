/*
 * Holds a hero snapshot for the sky dungeon failure.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBSkyDungeonFailEventBody : Body
	{
		public PDAccountHero accountHero;
	}
}
