/*
 * A pet instance's ID, level and attribute array.
 */
namespace ClientCommon.PacketData
{
	public class PDPetInstance
	{
		public PDPetInstanceAttribute[] attributes;
		public int id;
		public int level;
	}
}
