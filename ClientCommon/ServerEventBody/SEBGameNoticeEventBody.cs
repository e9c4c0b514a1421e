/*
 * Holds the notices as a string array, which stays null if never assigned.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBGameNoticeEventBody : Body
	{
		public string[] gameNotices;
	}
}
