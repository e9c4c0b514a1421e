/*
 * Body subclass with no fields; sending it conveys only its type.
 */
namespace ClientCommon.ClientEventBody
{
	public class CEBExpDungeonExitEventBody : Body
	{
	}
}
