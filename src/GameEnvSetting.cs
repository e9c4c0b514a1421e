public class GameEnvSetting
{
}
