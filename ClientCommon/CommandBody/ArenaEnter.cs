/*
 * Empty command; the response returns the caller's hero separately from an array of other heroes.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ArenaEnterCommandBody : Body
	{
	}

	public class ArenaEnterResponseBody : Body
	{
		public PDAccountHero myAccountHero;
		public PDAccountHero[] accountHeroes;
	}
}
