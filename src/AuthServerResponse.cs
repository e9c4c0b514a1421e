/// <summary>
/// Base for auth-server replies. The body is parsed whatever the result; the replies that need it
/// check result themselves.
/// </summary>
public abstract class AuthServerResponse : GameServerResponse
{
    protected override bool bodyHandlingRequired
    {
        get { return true; }
    }
}
