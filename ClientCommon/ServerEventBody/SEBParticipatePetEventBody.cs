/*
 * Pairs an account hero id with the participating pet id.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBParticipatePetEventBody : Body
	{
		public int accountHeroId;
		public int petId;
	}
}
