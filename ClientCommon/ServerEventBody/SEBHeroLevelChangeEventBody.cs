/*
 * Reports a hero id together with its new level and max HP.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBHeroLevelChangeEventBody : Body
	{
		public int accountHeroId;
		public int level;
		public int maxHP;
	}
}
