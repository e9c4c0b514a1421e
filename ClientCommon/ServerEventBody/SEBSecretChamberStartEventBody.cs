/*
 * Field-less Body subclass that is recognised only by its type.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBSecretChamberStartEventBody : Body
	{
	}
}
