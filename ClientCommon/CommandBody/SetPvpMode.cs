/*
 * Command sends an int pvpModeId; the response declares no fields.
 */
namespace ClientCommon.CommandBody
{
	public class SetPvpModeCommandBody : Body
	{
		public int pvpModeId;
	}

	public class SetPvpModeResponseBody : Body
	{
	}
}
