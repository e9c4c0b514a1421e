/*
 * Command sends one entryId; the response carries the ints dia and ownDia and no inventory slots.
 */
namespace ClientCommon.CommandBody
{
	public class LevelUpPackageEventRewardReceiveCommandBody : Body
	{
		public int entryId;
	}

	public class LevelUpPackageEventRewardReceiveResponseBody : Body
	{
		public int dia;
		public int ownDia;
	}
}
