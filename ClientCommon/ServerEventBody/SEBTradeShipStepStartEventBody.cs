/*
 * Holds a step id and declares its eventSubCode constant.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBTradeShipStepStartEventBody : Body
	{
		public const short eventSubCode = 225;

		public int stepId;
	}
}
