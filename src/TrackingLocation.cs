/// <summary>
/// Groups the string ids for a location, its tracking and its common tracking with a
/// multiple-calling flag; unlike the other classes here, every property has a public setter.
/// </summary>
public class TrackingLocation
{
    public TrackingLocation(string sLocationId, string sTrackingId, string sCommonTrackingId, bool bMultipleCalling)
    {
        LocationId = sLocationId;
        TrackingId = sTrackingId;
        CommonTrackingId = sCommonTrackingId;
        MultipleCalling = bMultipleCalling;
    }

    public string LocationId { get; set; }
    public string TrackingId { get; set; }
    public string CommonTrackingId { get; set; }
    public bool MultipleCalling { get; set; }
}
