/*
 * Holds only a hero snapshot for the fallen city failure.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBFallenCityFailEventBody : Body
	{
		public PDAccountHero accountHero;
	}
}
