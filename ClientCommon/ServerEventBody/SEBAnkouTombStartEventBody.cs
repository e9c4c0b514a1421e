/*
 * Empty body; the event itself marks the Ankou tomb start.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBAnkouTombStartEventBody : Body
	{
	}
}
