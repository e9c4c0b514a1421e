/*
 * Withdraws count gold, with isOwnGold picking the kind; the reply returns all four carried and
 * warehouse balances.
 */
namespace ClientCommon.CommandBody
{
	public class WarehouseWithdrawGoldCommandBody : Body
	{
		public long count;
		public bool isOwnGold;
	}

	public class WarehouseWithdrawGoldResponseBody : Body
	{
		public long gold;
		public long ownGold;
		public long warehouseGold;
		public long warehouseOwnGold;
	}
}
