/*
 * Pairs the fp value with the fpAutoRecovryRemainingTime float.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBMountFPAutoRecoveryEventBody : Body
	{
		public int fp;
		public float fpAutoRecovryRemainingTime;
	}
}
