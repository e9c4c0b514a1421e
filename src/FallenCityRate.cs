/// <summary>
/// The fallen city's boss states: the bits the dungeon screen reads (FallenCityUIControl.UpdateDungeonState),
/// bit 0 the city's boss dead, bits 3 and 4 the hidden bosses Fenrir and Garm killed (bits 1 and 2, their coming, are set as 2 and 4).
/// </summary>
public enum FallenCityRate
{
	Fenrir_ClearValue = 8,
	Garm_ClearValue = 16,
	BossDead = 1,
}
