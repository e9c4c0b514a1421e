/*
 * Empty body; the arena start carries no data.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBArenaStartEventBody : Body
	{
	}
}
