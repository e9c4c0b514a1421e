/*
 * Command sends the Guid logId; the response declares no fields.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class PurchaseProductCancelCommandBody : Body
	{
		public Guid logId;
	}

	public class PurchaseProductCancelResponseBody : Body
	{
	}
}
