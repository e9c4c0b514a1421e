/*
 * Base for killers; PDHeroKiller and PDMonsterKiller extend it and share its type.
 */
namespace ClientCommon.PacketData
{
	public class PDKiller
	{
		public int type;
	}
}
