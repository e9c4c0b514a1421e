/// <summary>
/// Holds the chapter id and completion flag for a suppression quest, with a settable current round
/// that starts null.
/// </summary>
public class SuppressionQuest
{
    public SuppressionQuest(int nChapterId, bool bCompleted)
    {
        ChapterId = nChapterId;
        Completed = bCompleted;
    }

    public int ChapterId { get; private set; }
    public bool Completed { get; set; }
    public SuppressionQuestRound CurrentRound { get; set; }
}
