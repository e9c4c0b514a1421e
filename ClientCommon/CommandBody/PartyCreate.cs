/*
 * Empty command; the response returns autoAccept, distributionType and a long instanceId.
 */
namespace ClientCommon.CommandBody
{
	public class PartyCreateCommandBody : Body
	{
	}

	public class PartyCreateResponseBody : Body
	{
		public bool autoAccept;
		public int distributionType;
		public long instanceId;
	}
}
