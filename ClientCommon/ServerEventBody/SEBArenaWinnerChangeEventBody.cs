/*
 * The new arena winner's ID and name.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBArenaWinnerChangeEventBody : Body
	{
		public string name;
		public int winnerId;
	}
}
