/*
 * Derives from PDArenaStatueEquippedGear without adding members, for guild battlefield statues.
 */
namespace ClientCommon.PacketData
{
	public class PDGuildBattlefieldStatueEquippedGear : PDArenaStatueEquippedGear
	{
	}
}
