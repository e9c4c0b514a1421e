/*
 * Empty base class; PDHeroHitTarget and PDMonsterHitTarget add their own fields.
 */
namespace ClientCommon.PacketData
{
	public class PDHitTarget
	{
	}
}
