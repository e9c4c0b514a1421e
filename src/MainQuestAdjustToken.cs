/// <summary>
/// Pairs a main quest id with a string token.
/// </summary>
public class MainQuestAdjustToken
{
    public MainQuestAdjustToken(int nMainQuestId, string sToken)
    {
        MainQuestId = nMainQuestId;
        Token = sToken;
    }

    public int MainQuestId { get; private set; }
    public string Token { get; private set; }
}
