/*
 * Command sends autoStart, a dungeonId and requiredBattlePower; the response returns a long
 * instanceId and myAccountHero.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class SkyDungeonCreateCommandBody : Body
	{
		public bool autoStart;
		public int dungeonId;
		public int requiredBattlePower;
	}

	public class SkyDungeonCreateResponseBody : Body
	{
		public long instanceId;
		public PDAccountHero myAccountHero;
	}
}
