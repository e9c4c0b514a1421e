/*
 * Empty Body subclass; an instance carries nothing beyond its type.
 */
namespace ClientCommon.ClientEventBody
{
	public class CEBGoldDungeonExitEventBody : Body
	{
	}
}
