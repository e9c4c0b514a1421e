/*
 * Server event payload: the affected hero's id and a moveSpeed value.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBUnRidePetEventBody : Body
	{
		public int accountHeroId;
		public float moveSpeed;
	}
}
