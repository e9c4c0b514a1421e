/*
 * One gear attribute, given as id, type and float value.
 */
namespace ClientCommon.PacketData
{
	public class PDAccountHeroGearAttribute
	{
		public int id;
		public int type;
		public float value;
	}
}
