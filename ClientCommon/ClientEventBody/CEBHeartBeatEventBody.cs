/*
 * Body subclass with no fields, sent purely for its type.
 */
namespace ClientCommon.ClientEventBody
{
	public class CEBHeartBeatEventBody : Body
	{
	}
}
