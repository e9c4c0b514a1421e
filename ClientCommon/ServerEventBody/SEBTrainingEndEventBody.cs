/*
 * Empty Body subclass whose type conveys the training end.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBTrainingEndEventBody : Body
	{
	}
}
