/// <summary>
/// States a dungeon screen shows: the sky dungeon's phases, and the secret chamber's boss progress.
/// </summary>
public enum DungeonState
{
	SearchingSecretChamber = 0,
	PLAY = 1,
	SecretChamberDefeatBoss = 1,
	BOSS = 2,
	END = 3,
	SecretChamberDefeatSecretBoss = 4,
	SecretChamberDefeatBig = 5,
}
