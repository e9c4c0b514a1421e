/// <summary>
/// One dated entry of the cashback event with a ranking, bonus and rewarded flag. These start at 0,
/// 0 and false and return to those values on Reset.
/// </summary>
public class SuperCashbackEventEntry
{
    public SuperCashbackEventEntry(int nEntryId, string sEventDate)
    {
        EntryId = nEntryId;
        // DateTime.Parse uses the current culture and throws FormatException when sEventDate
        // cannot be parsed.
        EventDate = System.DateTime.Parse(sEventDate);
        MyRanking = 0;
        CashbackBonusUnOwnDia = 0;
        IsRewarded = false;
    }

    public int EntryId { get; private set; }
    public System.DateTime EventDate { get; private set; }
    public int MyRanking { get; set; }
    public int CashbackBonusUnOwnDia { get; set; }
    public bool IsRewarded { get; set; }

    public void Reset()
    {
        MyRanking = 0;
        CashbackBonusUnOwnDia = 0;
        IsRewarded = false;
    }
}
