/*
 * A gear's state: grade, enchant and elemental levels, socket count, owned flag and an attribute
 * array.
 */
namespace ClientCommon.PacketData
{
	public class PDGearInstance
	{
		public PDAccountHeroGearAttribute[] attributes;
		public int elemental;
		public int elementalLevel;
		public int enchantLevel;
		public int grade;
		public int id;
		public bool owned;
		public int socketCount;
	}
}
