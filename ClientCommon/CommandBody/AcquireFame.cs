/*
 * Empty command; the response returns a fame id and a title key string.
 */
namespace ClientCommon.CommandBody
{
	public class AcquireFameCommandBody : Body
	{
	}

	public class AcquireFameResponseBody : Body
	{
		public int fameId;
		public string fameTitleKey;
	}
}
