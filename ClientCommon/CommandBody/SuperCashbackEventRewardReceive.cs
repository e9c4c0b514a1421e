/*
 * Command sends an int ranking; the response returns only dia.
 */
namespace ClientCommon.CommandBody
{
	public class SuperCashbackEventRewardReceiveCommandBody : Body
	{
		public int ranking;
	}

	public class SuperCashbackEventRewardReceiveResponseBody : Body
	{
		public int dia;
	}
}
