/*
 * Request is empty; the reply returns a monsters array of PDMonsterInstance.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FallenCityStartCommandBody : Body
	{
	}

	public class FallenCityStartResponseBody : Body
	{
		public PDMonsterInstance[] monsters;
	}
}
