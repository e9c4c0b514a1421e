/*
 * Command sends productId, productType and storeType as ints; the response returns a Guid logId,
 * the same type that the Cancel, Complete and Fail commands send.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class PurchaseProductBeginCommandBody : Body
	{
		public int productId;
		public int productType;
		public int storeType;
	}

	public class PurchaseProductBeginResponseBody : Body
	{
		public Guid logId;
	}
}
