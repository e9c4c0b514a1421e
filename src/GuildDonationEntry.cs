/// <summary>
/// A donation option with its amount, daily limit and guild points, plus a DonationCount that
/// starts at zero and that RealLimit subtracts from the daily limit.
/// </summary>
public class GuildDonationEntry
{
    public int EntryId { get; private set; }
    public int Amount { get; private set; }
    public int DailyLimit { get; private set; }
    public int GuildPoint { get; private set; }
    public int DonationCount { get; set; }
    /// <summary>
    /// Not clamped: a limit of 5 with 3 donations gives 2, and a count above the limit gives a
    /// negative result.
    /// </summary>
    public int RealLimit { get { return DailyLimit - DonationCount; }}

    public GuildDonationEntry(int nEntryId, int nAmount, int nDailyLimit, int nGuildPoint)
    {
        EntryId = nEntryId;
        Amount = nAmount;
        DailyLimit = nDailyLimit;
        GuildPoint = nGuildPoint;
        DonationCount = 0;
    }
}
