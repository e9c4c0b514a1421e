/*
 * One pet attribute value; petInstanceId ties it to PDPetInstance.id.
 */
namespace ClientCommon.PacketData
{
	public class PDPetInstanceAttribute
	{
		public int petInstanceId;
		public int id;
		public float value;
	}
}
