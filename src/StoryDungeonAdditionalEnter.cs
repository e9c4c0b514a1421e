/// <summary>
/// Links a difficulty and a turn number to an item id; all three are plain ints fixed at
/// construction.
/// </summary>
public class StoryDungeonAdditionalEnter
{
    public StoryDungeonAdditionalEnter(int nDifficulty, int nTurn, int nItemId)
    {
        Difficulty = nDifficulty;
        Turn = nTurn;
        ItemId = nItemId;
    }

    public int Difficulty { get; private set; }
    public int Turn { get; private set; }
    public int ItemId { get; private set; }
}
