namespace ContentsCommon.PacketData
{
	/// <summary>
	/// The low-level tips shown after a death, by their entry id in the game data.
	/// </summary>
	public enum DeadTipLowLevelEntryType
	{
		EquipItem = 1,
		WeaponEnchant = 2,
		ClothEnchant = 3,
		ShoesEnchant = 4,
		NecklaceEnchant = 5,
		RingEnchant = 6,
		HelmetEnchant = 7,
		InheritEnchant = 8,
		Compose = 9,
		MountEnchant = 10,
		MountEvolution = 11,
		AttrEnchant = 12,
		RuneEnchant = 13,
		SkillLevelUp = 14,
		FreeCacha = 15,
		FreePet = 16,
		Constellation = 17,
		Fame = 18,
		Achieve = 19,
		Stat = 20,
		UseMarble = 21,
		MonsterBook = 22,
		Potion = 23,
		StoryDungeon = 24,
		SkyDungeon = 25,
		Exchange = 26,
		ExpDungeon = 27,
		AnkouTomb = 28,
		TradeShip = 29,
		DailyQuest = 30,
		SuppressionQuest = 31,
		ActualTraining = 32,
		BossAnnihilation = 33,
		GouthanMineMining = 34,
		PastAssignment = 35,
		PotentializeEnchant = 36,
	}
}
