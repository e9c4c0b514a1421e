/*
 * Empty command; the response returns a PDAccountHeroSimple array named users.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class PartySurroundingUserListCommandBody : Body
	{
	}

	public class PartySurroundingUserListResponseBody : Body
	{
		public PDAccountHeroSimple[] users;
	}
}
