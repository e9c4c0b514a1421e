/*
 * Holds the cursed dock monster instances as an array, which stays null if never assigned.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBCursedDockBattleStartEventBody : Body
	{
		public PDCursedDockMonsterInstance[] monsters;
	}
}
