/// <summary>
/// The menus the daily tasks open, by their menu activation number.
/// </summary>
public enum MenuComponent
{
	StoryDungeon = 1,
	FieldOfHonour = 8,
	Illustrate = MenuActivation.Illustrated,
	EssenceExchange = 11,
	AnkouMission = 13,
	TradeShipMission = 14,
	DailyQuest = MenuActivation.kDailyQuestActivationNo,
	Suppression = MenuActivation.kSupressQuestActivationNo,
	BossDungeon = 20,
	Arena = 21,
	OreDigging = 22,
	ActualTraining = 23,
	DailyDungeon = 24,	// 경험치 던전
	GoldDungeon = 25,
	CursedDock = 26,
	BubbleDungeon = 27,
	SaintDungeon = 28,
	FallenCity = 44,
	SecretChamber = 45,
}
