/*
 * A count paired with one guild donation entry id.
 */
namespace ClientCommon.PacketData
{
	public class PDAccountHeroGuildDonationCount
	{
		public int count;
		public int entryId;
	}
}
