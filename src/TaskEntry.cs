/// <summary>
/// Describes a task entry with its localized name, reward settings and three reward lists that
/// start empty. ReceivedEntryId, Date and OpenDate are the parts that change: Reset sets
/// ReceivedEntryId back to 0 and stamps Date with the current server date, and OpenDate stays null
/// until a caller assigns it.
/// </summary>
public class TaskEntry
{
    public TaskEntry(int nEntryId, string sName, string sNameKey, bool bIsLastTask, int nLastTaskRewardType, int nRewardDiv1, int nRewardDiv2, int nRewardDiv3, int nReceivedEntryId, string sDate, int nActivationNo)
    {
        EntryId = nEntryId;
        Name = sName;
        NameKey = sNameKey;
        // Name is read from Config.instance.Dic, so sName is overwritten and sNameKey must exist
        // there.
        Name = Config.instance.Dic[sNameKey];
        IsLastTask = bIsLastTask;
        LastTaskRewardType = nLastTaskRewardType;
        RewardDiv1 = nRewardDiv1;
        RewardDiv2 = nRewardDiv2;
        RewardDiv3 = nRewardDiv3;
        ReceivedEntryId = nReceivedEntryId;
        Date = sDate;
        ActivationNo = nActivationNo;
        TaskTraditionRewardList = new System.Collections.Generic.List<TaskTraditionReward>();
        TaskMainChapterRewardList = new System.Collections.Generic.List<TaskMainChapterReward>();
        TaskRewardItemList = new System.Collections.Generic.List<TaskRewardItem>();
        OpenDate = null;
    }

    public int EntryId { get; private set; }
    public string Name { get; private set; }
    public string NameKey { get; private set; }
    public bool IsLastTask { get; private set; }
    public int LastTaskRewardType { get; private set; }
    public int RewardDiv1 { get; private set; }
    public int RewardDiv2 { get; private set; }
    public int RewardDiv3 { get; private set; }
    public int ReceivedEntryId { get; set; }
    public string Date { get; private set; }
    public int ActivationNo { get; private set; }
    public System.DateTime? OpenDate { get; set; }

    public System.Collections.Generic.List<TaskTraditionReward> TaskTraditionRewardList
    {
        get;
        private set;
    }

    public System.Collections.Generic.List<TaskMainChapterReward> TaskMainChapterRewardList
    {
        get;
        private set;
    }

    public System.Collections.Generic.List<TaskRewardItem> TaskRewardItemList { get; private set; }

    public void Reset()
    {
        ReceivedEntryId = 0;
        // ToShortDateString uses the current culture's short date pattern, so this matches a Date
        // passed to the constructor only when that text uses the same format.
        Date = Config.instance.GameConfig.GetCurrentServerTime().ToShortDateString();
    }
}
