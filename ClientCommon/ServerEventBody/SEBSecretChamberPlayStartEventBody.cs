/*
 * Empty Body subclass whose type marks the secret chamber play start.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBSecretChamberPlayStartEventBody : Body
	{
	}
}
