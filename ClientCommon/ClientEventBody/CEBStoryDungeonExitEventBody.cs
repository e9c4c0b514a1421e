/*
 * Empty Body subclass whose type alone is the message.
 */
namespace ClientCommon.ClientEventBody
{
	public class CEBStoryDungeonExitEventBody : Body
	{
	}
}
