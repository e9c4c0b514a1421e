/*
 * Command sends a failReason string with the Guid logId; the response is empty.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class PurchaseProductFailCommandBody : Body
	{
		public string failReason;
		public Guid logId;
	}

	public class PurchaseProductFailResponseBody : Body
	{
	}
}
