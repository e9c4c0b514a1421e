/*
 * Empty command; the response returns members, one PDMonsterInstance, a PDSecretChamberPortal
 * array, a PDVector3 position and rotationY.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class SecretChamberPortalExitCommandBody : Body
	{
	}

	public class SecretChamberPortalExitResponseBody : Body
	{
		public PDAccountHero[] members;
		public PDMonsterInstance monster;
		public PDSecretChamberPortal[] portals;
		public PDVector3 position;
		public float rotationY;
	}
}
