/*
 * Reports the hero id, current hp and the amount restored.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBHeroHPRestorationEventBody : Body
	{
		public int accountHeroId;
		public int hp;
		public int restoredHP;
	}
}
