/*
 * Abyss tower failure body holding only a continentId.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBAbyssTowerFailEventBody : Body
	{
		public int continentId;
	}
}
