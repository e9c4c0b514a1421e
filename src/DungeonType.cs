/// <summary>
/// Values follow declaration order from zero; inserting a member renumbers those after it.
/// </summary>
public enum DungeonType
{
	CursedDock,
	ExpDungeon,	//경험치 던전
	FallenCity, //타락한 도시
	StoryDungeon, //스토리 던전
	SkyDungeon, //공중 미션
}
