/*
 * Deposits count gold, with isOwnGold picking the kind; the reply returns all four carried and
 * warehouse balances.
 */
namespace ClientCommon.CommandBody
{
	public class WarehouseDepositGoldCommandBody : Body
	{
		public long count;
		public bool isOwnGold;
	}

	public class WarehouseDepositGoldResponseBody : Body
	{
		public long gold;
		public long ownGold;
		public long warehouseGold;
		public long warehouseOwnGold;
	}
}
