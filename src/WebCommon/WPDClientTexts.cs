namespace WebCommon
{
	public class WPDClientTexts : WPDPacket
	{
		public WPDClientText[] clientTexts;
	}

	public class WPDClientText
	{
	}
}
