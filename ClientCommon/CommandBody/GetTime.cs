/*
 * Request is empty; the reply returns a DateTime time.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class GetTimeCommandBody : Body
	{
	}

	public class GetTimeResponseBody : Body
	{
		public DateTime time;
	}
}
