/// <summary>
/// The high-level tips shown after a death, by their entry id in the game data.
/// </summary>
public enum eDEAD_TIP_HIGH_LEVEL
{
	MountGrade = 1,
	PetGrade = 2,
	TrollUp = 3,
	SecretaryUp = 4,
	FiiUp = 5,
}
