/*
 * Holds the new guild member grade as a single int.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBGuildMemberGradeChangedEventBody : Body
	{
		public int guildMemberGrade;
	}
}
