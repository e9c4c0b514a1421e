/*
 * Empty command; the response returns a single DateTime named time.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class PartyDungeonAdvertiseCommandBody : Body
	{
	}

	public class PartyDungeonAdvertiseResponseBody : Body
	{
		public DateTime time;
	}
}
