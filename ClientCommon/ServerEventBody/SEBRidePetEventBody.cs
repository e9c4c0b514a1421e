/*
 * Gives the hero id, pet id and move speed.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBRidePetEventBody : Body
	{
		public int accountHeroId;
		public float moveSpeed;
		public int petId;
	}
}
