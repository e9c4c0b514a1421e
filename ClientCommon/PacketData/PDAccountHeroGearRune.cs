/*
 * One rune on a gear, given as id and float value.
 */
namespace ClientCommon.PacketData
{
	public class PDAccountHeroGearRune
	{
		public int id;
		public float value;
	}
}
