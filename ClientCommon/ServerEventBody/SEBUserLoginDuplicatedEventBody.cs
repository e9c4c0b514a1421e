/*
 * Server event payload with no fields, so its arrival alone is the message.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBUserLoginDuplicatedEventBody : Body
	{
	}
}
