/*
 * A hero's count paired with one guild product id.
 */
namespace ClientCommon.PacketData
{
	public class PDAccountHeroGuildProductCount
	{
		public int count;
		public int productId;
	}
}
