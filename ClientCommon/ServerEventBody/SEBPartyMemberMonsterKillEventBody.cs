/*
 * Holds the monsterid of the monster a party member killed.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBPartyMemberMonsterKillEventBody : Body
	{
		public int monsterid;
	}
}
