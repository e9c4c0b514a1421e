/*
 * Command sends a long instanceId; the response returns masterId, a members array and
 * myAccountHero, with no advertisement time.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class SkyDungeonEnterCommandBody : Body
	{
		public long instanceId;
	}

	public class SkyDungeonEnterResponseBody : Body
	{
		public int masterId;
		public PDAccountHero[] members;
		public PDAccountHero myAccountHero;
	}
}
