/*
 * Field-less Body subclass whose meaning comes entirely from its type.
 */
namespace ClientCommon.ClientEventBody
{
	public class CEBGoldDungeonAbandonEventBody : Body
	{
	}
}
