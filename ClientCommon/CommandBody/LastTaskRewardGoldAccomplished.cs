/*
 * Command sends an int array entryIds; the response returns only a PDAccountHero and has no dia
 * field.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class LastTaskRewardGoldAccomplishedCommandBody : Body
	{
		public int[] entryIds;
	}

	public class LastTaskRewardGoldAccomplishedResponseBody : Body
	{
		public PDAccountHero accountHero;
	}
}
