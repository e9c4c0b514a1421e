/*
 * Empty command; the response returns a single PDAccountHero.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ReceiveTrainingExpCommandBody : Body
	{
	}

	public class ReceiveTrainingExpResponseBody : Body
	{
		public PDAccountHero accountHero;
	}
}
