/*
 * Gives the entry id, the ranking and the cashbackBonusUnOwnDia amount.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBSuperCashbackEventRankingDeterminedEventBody : Body
	{
		public int cashbackBonusUnOwnDia;
		public int entryId;
		public int ranking;
	}
}
