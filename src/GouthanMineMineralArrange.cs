/// <summary>
/// One placement of a mineral in the mine: an arrange id, the mineral id placed, and a position and
/// a rotation, each given as three separate floats. Everything is set once by the constructor and
/// exposed read-only.
/// </summary>
public class GouthanMineMineralArrange
{
    public int ArrangeId { get; private set; }
    public int MineralId { get; private set; }
    public float XPosition { get; private set; }
    public float YPosition { get; private set; }
    public float ZPosition { get; private set; }
    public float XRotation { get; private set; }
    public float YRotation { get; private set; }
    public float ZRotation { get; private set; }
    
    public GouthanMineMineralArrange(int nArrangeId, int nMineralId, float fXPosition, float fYPosition, float fZPosition, float fXRotation, float fYRotation, float fZRotation)
    {
        ArrangeId = nArrangeId;
        MineralId = nMineralId;
        XPosition = fXPosition;
        YPosition = fYPosition;
        ZPosition = fZPosition;
        XRotation = fXRotation;
        YRotation = fYRotation;
        ZRotation = fZRotation;
    }
}
