using System;
using System.Collections.Generic;

/// <summary>
/// The first charge event: its time and rewards, and the hero's state in it.
/// </summary>
public class FirstChargeEvent
{
	public FirstChargeEvent(DateTime dtStartTime, DateTime dtEndTime)
	{
		StartTime = dtStartTime;
		EndTime = dtEndTime;
		FirstChargeEventRewardList = new List<FirstChargeEventReward>();
	}

	public DateTime StartTime { get; private set; }
	public DateTime EndTime { get; private set; }
	public List<FirstChargeEventReward> FirstChargeEventRewardList { get; private set; }
	public bool FirstChargeEventAccomplished { get; set; }
	public bool FirstChargeEventRewardReceived { get; set; }
}
