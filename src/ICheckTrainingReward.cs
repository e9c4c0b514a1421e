/// <summary>
/// Parameterless hook that implementers use to check training rewards.
/// </summary>
public interface ICheckTrainingReward
{
	void CheckTrainingReward();
}
