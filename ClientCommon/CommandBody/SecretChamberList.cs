/*
 * Empty command; the response returns a PDPartyDungeonListItem array, the same item type that
 * SkyDungeonList uses.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class SecretChamberListCommandBody : Body
	{
	}

	public class SecretChamberListResponseBody : Body
	{
		public PDPartyDungeonListItem[] items;
	}
}
