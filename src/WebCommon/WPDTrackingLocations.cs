namespace WebCommon
{
	public class WPDTrackingLocations : WPDPacket
	{
		public WPDTrackingLocation[] trackingLocations;
	}

	public class WPDTrackingLocation
	{
	}
}
