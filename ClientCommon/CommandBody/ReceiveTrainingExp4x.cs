/*
 * Empty command; unlike the 1x and 2x variants, the response returns dia alongside the
 * PDAccountHero.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ReceiveTrainingExp4xCommandBody : Body
	{
	}

	public class ReceiveTrainingExp4xResponseBody : Body
	{
		public PDAccountHero accountHero;
		public int dia;
	}
}
