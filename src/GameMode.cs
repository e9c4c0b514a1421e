/// <summary>
/// Modes of the client (Config.CurrentMode).
/// </summary>
public static class GameMode
{
	public const int World = (int)Mode.Dev;
}
