/*
 * Holds only a hero snapshot on secret chamber failure.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBSecretChamberFailEventBody : Body
	{
		public PDAccountHero accountHero;
	}
}
