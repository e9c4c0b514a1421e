/// <summary>
/// Places one trade-ship object at a fixed position for a given Tradition and step. It names the
/// monster it uses and whether, and how often, hit messages may be displayed. Every value is set at
/// construction and read-only afterwards.
/// </summary>
public class TradeShipObject
{
    public TradeShipObject(int nTradition, int nObjectId, int nMonsterId, float fXPosition, float fYPosition, float fZPosition, int nStepId, bool bHitMessageDisplayable, int nHitMessageDisplayInterval)
    {
        Tradition = nTradition;
        ObjectId = nObjectId;
        MonsterId = nMonsterId;
        XPosition = fXPosition;
        YPosition = fYPosition;
        ZPosition = fZPosition;
        StepId = nStepId;
        // The interval is stored as given, with no check applied here.
        HitMessageDisplayable = bHitMessageDisplayable;
        HitMessageDisplayInterval = nHitMessageDisplayInterval;
    }

    public int Tradition { get; private set; }
    public int ObjectId { get; private set; }
    public int MonsterId { get; private set; }
    public float XPosition { get; private set; }
    public float YPosition { get; private set; }
    public float ZPosition { get; private set; }
    public int StepId { get; private set; }
    public bool HitMessageDisplayable { get; private set; }
    public int HitMessageDisplayInterval { get; private set; }
}
