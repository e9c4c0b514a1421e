/// <summary>
/// The account signed in to the auth server.
/// </summary>
public class User
{
	public int userType { get; set; }
	public string userId { get; set; }
	public string accessToken { get; set; }
	public int lastGameServer { get; set; }
}
