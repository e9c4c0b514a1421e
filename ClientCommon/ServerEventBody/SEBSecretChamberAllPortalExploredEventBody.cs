/*
 * Has no fields, so only the type signals that all portals were explored.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBSecretChamberAllPortalExploredEventBody : Body
	{
	}
}
