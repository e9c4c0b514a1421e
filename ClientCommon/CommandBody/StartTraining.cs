/*
 * Empty command and empty response; neither declares fields of its own.
 */
namespace ClientCommon.CommandBody
{
	public class StartTrainingCommandBody : Body
	{
	}

	public class StartTrainingResponseBody : Body
	{
	}
}
