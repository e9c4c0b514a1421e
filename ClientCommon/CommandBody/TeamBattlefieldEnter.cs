/*
 * Empty command; the response returns an accountHeroes array of PDAccountHero values and, as a
 * separate field, myAccountHero.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class TeamBattlefieldEnterCommandBody : Body
	{
	}

	public class TeamBattlefieldEnterResponseBody : Body
	{
		public PDAccountHero[] accountHeroes;
		public PDAccountHero myAccountHero;
	}
}
