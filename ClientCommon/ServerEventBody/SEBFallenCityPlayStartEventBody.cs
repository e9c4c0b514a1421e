/*
 * Declares no data beyond Body, so the class type marks the play start.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBFallenCityPlayStartEventBody : Body
	{
	}
}
