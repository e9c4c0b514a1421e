/*
 * Command carries an int target floor; the response returns the caller's hero as one
 * PDAccountHero.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class AbyssTowerChallengeCommandBody : Body
	{
		public int targetFloor;
	}

	public class AbyssTowerChallengeResponseBody : Body
	{
		public PDAccountHero myAccountHero;
	}
}
