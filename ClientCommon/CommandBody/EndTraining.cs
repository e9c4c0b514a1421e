/*
 * Request and reply bodies are both Body subclasses with no fields.
 */
namespace ClientCommon.CommandBody
{
	public class EndTrainingCommandBody : Body
	{
	}

	public class EndTrainingResponseBody : Body
	{
	}
}
