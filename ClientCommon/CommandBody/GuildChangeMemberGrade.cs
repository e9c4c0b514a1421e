/*
 * Request gives an accountHeroId and a new guildMemberGrade; the reply is empty.
 */
namespace ClientCommon.CommandBody
{
	public class GuildChangeMemberGradeCommandBody : Body
	{
		public int accountHeroId;
		public int guildMemberGrade;
	}

	public class GuildChangeMemberGradeResponseBody : Body
	{
	}
}
