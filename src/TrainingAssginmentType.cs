/// <summary>
/// Pages of the training popup the daily tasks open.
/// </summary>
public enum TrainingAssginmentType
{
	BattleField = 2,	// 전장
}
