/// <summary>
/// The buff skills: they raise the offense amplifiers, the defense amplifiers, the critical.
/// </summary>
public enum HeroSkillType
{
	MouthOfDragon = 1,
	DragonShield = 2,
	DragonBlood = 3,
}
