/*
 * Empty command; the response returns one int named fp.
 */
namespace ClientCommon.CommandBody
{
	public class SkyDungeonStartCommandBody : Body
	{
	}

	public class SkyDungeonStartResponseBody : Body
	{
		public int fp;
	}
}
