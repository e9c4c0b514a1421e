namespace WebCommon
{
	/// <summary>
	/// The tracking locations, as TrackingLocationsASResponse reads them.
	/// </summary>
	public class WPDTrackingLocations : WPDPacket
	{
		public WPDTrackingLocation[] trackingLocations;
	}

	public class WPDTrackingLocation
	{
		public string aosTrackingId;
		public string commonTrackingId;
		public string iosTrackingId;
		public string locationId;
		public bool multipleCalling;
		public string myCardTrackingId;
	}
}
