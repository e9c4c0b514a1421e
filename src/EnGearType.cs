/// <summary>
/// Gear kinds coded by hundreds: weapons 101–106, shield 201, worn pieces 301–304, accessories
/// 401–403.
/// </summary>
public enum EnGearType : int
{
	Sword = 101,	//검
	Ax = 102,
	Bow = 103,
	Crossbow = 104,
	Wand = 105,
	Stave = 106,
	Shield = 201,
	Helmet = 301,
	Suit = 302,
	Gauntlet = 303,	//장갑
	Boots = 304,
	Necklace = 401,
	Earring = 402,
	Ring = 403,
}
