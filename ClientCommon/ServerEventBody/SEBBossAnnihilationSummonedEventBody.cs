/*
 * Boss annihilation body with the summoned PDMonsterInstance array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBBossAnnihilationSummonedEventBody : Body
	{
		public PDMonsterInstance[] monsters;
	}
}
