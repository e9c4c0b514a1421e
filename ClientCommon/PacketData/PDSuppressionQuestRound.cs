namespace ClientCommon.PacketData
{
	public class PDSuppressionQuestRound
	{
	}
}
