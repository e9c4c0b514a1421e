namespace WebCommon
{
	/// <summary>
	/// The client texts, as ClientTextsASResponse reads them.
	/// </summary>
	public class WPDClientTexts : WPDPacket
	{
		public WPDClientText[] clientTexts;
	}

	public class WPDClientText
	{
		public string name;
		public string value;
	}
}
