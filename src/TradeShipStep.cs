/// <summary>
/// A step of the trade ship: the kills it asks for and the obstacle it removes.
/// </summary>
public class TradeShipStep
{
	public TradeShipStep(int nStepId, int nRequiredMonsterCount, int nObstacleId)
	{
		StepId = nStepId;
		RequiredMonsterCount = nRequiredMonsterCount;
		ObstacleId = nObstacleId;
	}

	public int StepId { get; private set; }
	public int RequiredMonsterCount { get; private set; }
	public int ObstacleId { get; private set; }
}
