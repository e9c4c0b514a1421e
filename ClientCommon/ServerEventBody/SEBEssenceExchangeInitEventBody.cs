/*
 * Holds an array of per-continent essence exchange records.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBEssenceExchangeInitEventBody : Body
	{
		public PDAccountHeroEssenceExchangeContinent[] essenceExchangeContinents;
	}
}
