/*
 * Holds the continent id for a banished party dungeon member.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBPartyDungeonMemberBanishedEventBody : Body
	{
		public int continentId;
	}
}
