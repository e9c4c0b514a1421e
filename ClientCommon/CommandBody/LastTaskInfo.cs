/*
 * Empty command; the response carries an array of PDLastTaskEntry values.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class LastTaskInfoCommandBody : Body
	{
	}

	public class LastTaskInfoResponseBody : Body
	{
		public PDLastTaskEntry[] lastTaskEntries;
	}
}
