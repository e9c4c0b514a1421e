/*
 * Empty Body subclass whose type conveys the training start.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBTrainingStartEventBody : Body
	{
	}
}
