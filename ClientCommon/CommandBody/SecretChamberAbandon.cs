/*
 * Empty command; the response returns a continentId and a PDAccountHero named myAccountHero.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class SecretChamberAbandonCommandBody : Body
	{
	}

	public class SecretChamberAbandonResponseBody : Body
	{
		public int continentId;
		public PDAccountHero myAccountHero;
	}
}
