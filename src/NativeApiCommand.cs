/// <summary>
/// Base for calls to the phone's native layer: they post to apiUrl, where the native layer listens.
/// </summary>
public abstract class NativeApiCommand : GameServerCommand
{
    protected NativeApiCommand(string sName)
        : base(sName)
    {
    }

    /// <summary>
    /// Where the native layer answers; a setting, set by the host.
    /// </summary>
    public static string apiUrl;

    protected override string url
    {
        get { return apiUrl; }
    }
}
