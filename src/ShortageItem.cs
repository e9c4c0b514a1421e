/// <summary>
/// Numbered from zero with no gaps; OwnGold, not a None member, is the zero and default value.
/// </summary>
public enum ShortageItem
{
	OwnGold = 0,
	Gold = 1,
	TotalGold = 2,
	OwnDia = 3,
	Dia = 4,
	MagicPowder = 5,	//마력 가루
	Orichalcum = 6,	//기운 결정
	ProtectScroll = 7,	//보호 주문서
	Card = 8,
	ShiningOrichalcum = 9,	//빛나는 기운 결정
	Jewel = 10,	//보석
	JewelPiece = 11,	//보석 조각
	MoonStone = 12,	//달의 돌
	StarEssense = 13,	//별의 정수
	Heart = 14,	//생명의 정수
	Crystal = 15,	//크리스탈
	MarblePiece = 16,	//마력구 파편
	DoubtPiece = 17,	//의심의 편린
	BeadPowder = 18,	//구슬 가루
	ShiningCrystal = 19,	//빛의 결정체
	Rune = 20,	//룬
}
