/// <summary>
/// Implicit values from zero, GoldDungeon 0 through SkyDungeon 22; inserting mid-list renumbers
/// later members.
/// </summary>
public enum GetWay
{
	GoldDungeon,	//골드던전
	DailyExchange, //일일교환소
	GouthanMine,	//고단금광
	SpecialTraining, //특별수련
	Auction, //경매
	MadrigalGift, //마드리갈의 선물
	SuppressionQuest, //진압퀘스트
	Achievement, //업적
	ChargeDia, //충전소
	Disassemble, //장비분해
	StroyDungeon, //스토리던전
	DailyQuest, //일일 퀘스트
	AbyssTower,	//심연의 탑
	PetDisassemble,	//펫 분해
	GuildPoint,		//길드 수당
	LuxuryDiaShop, //고급 다이아 상점
	MagicPowderExchange, //마력 가루 교환
	CoralIsland,	// 산호섬
	PartyDungeon,	// 파티던전
	FieldOfHonor,	//명예의 전당
	SecretRoom,		//비밀의 방
	Field,
	SkyDungeon,	//공중미션
}
