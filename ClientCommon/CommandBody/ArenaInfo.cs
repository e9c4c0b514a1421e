/*
 * Empty command; the response reports a member count and two PDArenaBestRecord values, overall and
 * the caller's.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ArenaInfoCommandBody : Body
	{
	}

	public class ArenaInfoResponseBody : Body
	{
		public int memberCount;
		public PDArenaBestRecord bestRecord;
		public PDArenaBestRecord myBestRecord;
	}
}
