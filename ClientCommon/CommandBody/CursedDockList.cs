/*
 * Empty command; the response returns PDPartyDungeonListItem entries.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class CursedDockListCommandBody : Body
	{
	}

	public class CursedDockListResponseBody : Body
	{
		public PDPartyDungeonListItem[] items;
	}
}
