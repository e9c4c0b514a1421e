/*
 * Request is empty; the reply returns PDPartyDungeonListItem items and the abnormalPlayRewarded
 * flag.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FallenCityListCommandBody : Body
	{
	}

	public class FallenCityListResponseBody : Body
	{
		public bool abnormalPlayRewarded;
		public PDPartyDungeonListItem[] items;
	}
}
