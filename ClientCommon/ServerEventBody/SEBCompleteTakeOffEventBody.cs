/*
 * Adds no fields to Body, so only the type itself carries meaning.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBCompleteTakeOffEventBody : Body
	{
	}
}
