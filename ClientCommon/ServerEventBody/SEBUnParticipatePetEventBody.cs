/*
 * Server event payload with one field, the affected hero's accountHeroId.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBUnParticipatePetEventBody : Body
	{
		public int accountHeroId;
	}
}
