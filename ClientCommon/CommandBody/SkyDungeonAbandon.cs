/*
 * Empty command; the response returns continentId and myAccountHero, like SecretChamberAbandon's
 * response.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class SkyDungeonAbandonCommandBody : Body
	{
	}

	public class SkyDungeonAbandonResponseBody : Body
	{
		public int continentId;
		public PDAccountHero myAccountHero;
	}
}
