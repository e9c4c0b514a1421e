/*
 * Holds only an hp value on guild dungeon failure.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBGuildDungeonFailEventBody : Body
	{
		public int hp;
	}
}
