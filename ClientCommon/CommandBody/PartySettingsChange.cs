/*
 * Command sends autoAccept and distributionType; the response declares no fields.
 */
namespace ClientCommon.CommandBody
{
	public class PartySettingsChangeCommandBody : Body
	{
		public bool autoAccept;
		public int distributionType;
	}

	public class PartySettingsChangeResponseBody : Body
	{
	}
}
