/// <summary>
/// Numbered 1 to 22 without gaps; None is zero and also the default of an unset field.
/// </summary>
public enum PlayerLocation
{
	None = 0,
	Town = 1,
	Region = 2,
	Dungeon = 3,
	ExpDungeon = 4,		//경험치던전
	GoldDungeon = 5,	//골드던전
	PartyDungeon = 6,	//파티던전
	CursedDock = 7,		//조우의선착장
	AnkouTomb = 8,		//안코우분지
	BossAnnihilation = 9,	//보스토벌대
	TradeShip = 10, 	//무역선
	GouthanMine = 11,	//고단거석
	FieldOfHonor = 12,	//명예의전당
	Arena = 13,		// 시험장
	ActualTraining = 14, // 실전 전투
	AbyssTower = 15,	//심연의 탑
	GuildDungeon = 16,	//길드던전
	FallenCity = 17,	//타락한도시
	SecretChamber = 18,	//비밀의방
	TeamBattleField = 19,	//팀 배틀 필드
	GuildBattleField = 20,	//길드 배틀 필드
	JobBattleField = 21,	//직업 배틀 필드
	SkyDungeon = 22,	//공중 미션
}
