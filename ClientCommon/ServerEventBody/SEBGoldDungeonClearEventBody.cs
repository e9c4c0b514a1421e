/*
 * Declares no fields, so the type alone marks a gold dungeon clear.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBGoldDungeonClearEventBody : Body
	{
	}
}
