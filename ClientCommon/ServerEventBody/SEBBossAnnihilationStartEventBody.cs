/*
 * Boss annihilation start body with a single PDMonsterInstance.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBBossAnnihilationStartEventBody : Body
	{
		public PDMonsterInstance monster;
	}
}
