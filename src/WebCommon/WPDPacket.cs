namespace WebCommon
{
	public class WPDPacket
	{
		public void DeserializeFromBase64String(string s) { }
	}
}
