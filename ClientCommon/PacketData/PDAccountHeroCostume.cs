/*
 * A costume held by the hero, given as id and level.
 */
namespace ClientCommon.PacketData
{
	public class PDAccountHeroCostume
	{
		public int id;
		public int level;
	}
}
