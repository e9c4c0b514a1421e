namespace ClientCommon.PacketData
{
	public class PDFriend
	{
	}
}
