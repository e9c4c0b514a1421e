/*
 * Request is empty; the reply returns accountHeroes and myAccountHero as separate fields.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GuildBattlefieldEnterCommandBody : Body
	{
	}

	public class GuildBattlefieldEnterResponseBody : Body
	{
		public PDAccountHero[] accountHeroes;
		public PDAccountHero myAccountHero;
	}
}
