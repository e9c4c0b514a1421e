/*
 * Request is empty; the reply returns other heroes, mineral instances and myAccountHero.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class GouthanMineEnterCommandBody : Body
	{
	}

	public class GouthanMineEnterResponseBody : Body
	{
		public PDAccountHero[] accountHeroes;
		public PDGouthanMineMineralInstance[] mineralInsts;
		public PDAccountHero myAccountHero;
	}
}
