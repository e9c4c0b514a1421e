/*
 * Command sends an int dungeonId; the response returns a PDPartyDungeonListItem array named items.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class SkyDungeonListCommandBody : Body
	{
		public int dungeonId;
	}

	public class SkyDungeonListResponseBody : Body
	{
		public PDPartyDungeonListItem[] items;
	}
}
