/*
 * Holds one int fp value for mount FP consumption.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBConsumeMountFPEventBody : Body
	{
		public int fp;
	}
}
