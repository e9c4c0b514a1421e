/*
 * Command sends one entryId; the response returns two ints, dia and ownDia.
 */
namespace ClientCommon.CommandBody
{
	public class LevelUpPackageEvent3RewardReceiveCommandBody : Body
	{
		public int entryId;
	}

	public class LevelUpPackageEvent3RewardReceiveResponseBody : Body
	{
		public int dia;
		public int ownDia;
	}
}
