/*
 * Same shape as ReceiveTrainingExp: an empty command and a response holding one PDAccountHero.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ReceiveTrainingExp2xCommandBody : Body
	{
	}

	public class ReceiveTrainingExp2xResponseBody : Body
	{
		public PDAccountHero accountHero;
	}
}
