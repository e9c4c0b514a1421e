/*
 * Request names a continentId; the reply returns dia, turn and a float turnRemainingTime.
 */
namespace ClientCommon.CommandBody
{
	public class EssenceExchangeContinentInitCommandBody : Body
	{
		public int continentId;
	}

	public class EssenceExchangeContinentInitResponseBody : Body
	{
		public int dia;
		public int turn;
		public float turnRemainingTime;
	}
}
