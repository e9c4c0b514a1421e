/*
 * Has no fields, so the battle start is conveyed by the type alone.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBTeamBattlefieldBattleStartEventBody : Body
	{
	}
}
