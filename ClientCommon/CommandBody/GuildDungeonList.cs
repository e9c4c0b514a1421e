/*
 * Request is empty; the reply returns only currentDungeonId.
 */
namespace ClientCommon.CommandBody
{
	public class GuildDungeonListCommandBody : Body
	{
	}

	public class GuildDungeonListResponseBody : Body
	{
		public int currentDungeonId;
	}
}
