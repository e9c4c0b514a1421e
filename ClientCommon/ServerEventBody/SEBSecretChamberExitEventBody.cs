/*
 * Holds the continent id after leaving the secret chamber.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBSecretChamberExitEventBody : Body
	{
		public int continentId;
	}
}
