/// <summary>
/// Base for replies from the phone's native layer. The body is parsed whatever the result; the
/// replies that need it check result themselves.
/// </summary>
public abstract class NativeApiResponse : GameServerResponse
{
    protected override bool bodyHandlingRequired
    {
        get { return true; }
    }
}
