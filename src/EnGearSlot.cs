/// <summary>
/// Slots start at 1, so zero, the default value, names no slot.
/// </summary>
public enum EnGearSlot
{
	Necklace = 1,
	EarringL = 2,	//현재 메인 착용한 좌측
	EarringR = 3,	//현재 메인 착용한 우측
	RingL = 4,
	RingR = 5,
	Weapon = 6,
	Shield = 7,
	Helmet = 8,
	Suit = 9,
	Gauntlet = 10,	//장갑
	Boots = 11,
}
