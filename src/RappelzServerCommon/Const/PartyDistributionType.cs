namespace RappelzServerCommon.Const
{
	/// <summary>
	/// How a party shares its drops (Party.DistributeType).
	/// </summary>
	public enum PartyDistributionType
	{
		FREE_FOR_ALL = 0,
		FIRST_COME_FIRST_SERVE = 1,
		HIGH_DICE_NUMBER = 2,
	}
}
