/*
 * Gives the party auto-accept flag and the distribution type.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBPartySettingsChangeEventBody : Body
	{
		public bool autoAccept;
		public int distributionType;
	}
}
