/*
 * Pairs the looting account hero id with the drop object id.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBDropObjectLootedEventBody : Body
	{
		public int accountHeroId;
		public long dropObjectId;
	}
}
