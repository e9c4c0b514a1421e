/// <summary>
/// Progress states of the fallen city the dungeon screen shows.
/// </summary>
public enum FallenCityRate
{
	Fenrir_ClearValue = 1,
	Garm_ClearValue = 2,
	BossDead = 3,
}
