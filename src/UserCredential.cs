/// <summary>
/// A stored account login: the user id and secret kept in PlayerPrefs.
/// </summary>
public class UserCredential
{
    public UserCredential(string sUserId, string sUserSecret)
    {
        userId = sUserId;
        userSecret = sUserSecret;
    }

    public string userId { get; private set; }

    public string userSecret { get; private set; }
}
