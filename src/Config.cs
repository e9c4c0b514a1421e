public class Config
{
	public static Config instance;
}
