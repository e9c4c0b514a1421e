/*
 * Body subclass with no fields; only the type carries meaning.
 */
namespace ClientCommon.ClientEventBody
{
	public class CEBStoryDungeonAbandonEventBody : Body
	{
	}
}
