/// <summary>
/// An event of the event list, in display order.
/// </summary>
public class Event
{
	public Event(int nEventId, int nSortNo, string sEventNameKey)
	{
		EventId = nEventId;
		SortNo = nSortNo;
	}

	public int EventId { get; private set; }
	public int SortNo { get; private set; }
}
