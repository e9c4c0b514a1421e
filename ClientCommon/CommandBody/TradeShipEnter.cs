/*
 * Entering the trade ship sends nothing; the reply lists heroes and monsters, a DateTime and the
 * player's hero.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class TradeShipEnterCommandBody : Body
	{
	}

	public class TradeShipEnterResponseBody : Body
	{
		public PDAccountHero[] accountHeroes;
		public DateTime date;
		public PDMonsterInstance[] monsters;
		public PDAccountHero myAccountHero;
	}
}
