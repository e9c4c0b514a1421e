/*
 * Empty command; the response returns an achievement id, a title key string and a point value.
 */
namespace ClientCommon.CommandBody
{
	public class AcquireAchieveCommandBody : Body
	{
	}

	public class AcquireAchieveResponseBody : Body
	{
		public int achieveId;
		public string achieveTitleKey;
		public int achievePoint;
	}
}
