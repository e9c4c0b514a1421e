/// <summary>
/// The game server's settings of the login.
/// </summary>
public class GameEnvSetting
{
	public int MetaDataVersion { get; set; }
}
