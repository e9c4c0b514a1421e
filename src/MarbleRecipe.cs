/// <summary>
/// Cost and odds of one marble recipe: gold, marble pieces and question pieces required, with a
/// success rate.
/// </summary>
public class MarbleRecipe
{
    public MarbleRecipe(int nRequiredGold, int nMarblePieceId, int nMarblePieceCount, int nQuestionPieceId, int nQuestionPieceCount, int nSuccessRate)
    {
        RequiredGold = nRequiredGold;
        MarblePieceId = nMarblePieceId;
        MarblePieceCount = nMarblePieceCount;
        QuestionPieceId = nQuestionPieceId;
        QuestionPieceCount = nQuestionPieceCount;
        SuccessRate = nSuccessRate;
    }
    public int RequiredGold { get; private set; }
    public int MarblePieceId { get; private set; }
    public int MarblePieceCount { get; private set; }
    public int QuestionPieceId { get; private set; }
    public int QuestionPieceCount { get; private set; }
    public int SuccessRate { get; private set; }
}
