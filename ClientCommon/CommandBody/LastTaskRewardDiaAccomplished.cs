/*
 * Command sends an int array entryIds; the response returns a PDAccountHero and an int dia.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class LastTaskRewardDiaAccomplishedCommandBody : Body
	{
		public int[] entryIds;
	}

	public class LastTaskRewardDiaAccomplishedResponseBody : Body
	{
		public PDAccountHero accountHero;
		public int dia;
	}
}
