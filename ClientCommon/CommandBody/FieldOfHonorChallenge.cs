/*
 * Request names a target by account hero id and ranking, with an isFree flag; the reply returns
 * dia, hp and targetAccountHero.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FieldOfHonorChallengeCommandBody : Body
	{
		public bool isFree;
		public int targetAccountHeroId;
		public int targetRanking;
	}

	public class FieldOfHonorChallengeResponseBody : Body
	{
		public int dia;
		public int hp;
		public PDAccountHero targetAccountHero;
	}
}
