/*
 * Empty command whose response reports only a continent id.
 */
namespace ClientCommon.CommandBody
{
	public class AnkouTombExitCommandBody : Body
	{
	}

	public class AnkouTombExitResponseBody : Body
	{
		public int continentId;
	}
}
