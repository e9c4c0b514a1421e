/// <summary>
/// The daily tasks by their entry id in the game data.
/// </summary>
public enum TaskType
{
	Exp = 1,	// 경험치 던전
	DailyQuest = 2,
	AnkouTomb = 3,
	TradeShip = 4,
	SuppressionQuest = 5,
	GoldDungeon = 6,
	CursedDock = 7,
	BubbleDungeon = 8,
	SaintDungeon = 9,
	Story = 10,	// 바벨 탑
	Story2 = 11,
	Story3 = 12,
	Boss = 13,
	ActualTraining = 14,
	Arena = 15,
	SecretChamber = 16,
	FallenCity = 17,
	FieldOfHonor = 18,
	GouthanMine = 19,
	TeamBattlefield = 20,
	GuildBattlefield = 21,
}
