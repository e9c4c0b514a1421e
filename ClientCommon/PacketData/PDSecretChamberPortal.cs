/*
 * A secret chamber portal ID and the floor it links to.
 */
namespace ClientCommon.PacketData
{
	public class PDSecretChamberPortal
	{
		public int linkedFloor;
		public int portalId;
	}
}
