namespace ClientCommon.PacketData
{
	public class PDRecommendFriend
	{
	}
}
