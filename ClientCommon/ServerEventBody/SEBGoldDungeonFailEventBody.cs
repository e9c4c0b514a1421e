/*
 * Empty Body subclass for gold dungeon failure, identified only by its type.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBGoldDungeonFailEventBody : Body
	{
	}
}
