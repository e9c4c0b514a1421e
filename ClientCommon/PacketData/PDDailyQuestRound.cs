namespace ClientCommon.PacketData
{
	public class PDDailyQuestRound
	{
	}
}
