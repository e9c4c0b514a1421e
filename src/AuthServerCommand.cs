/// <summary>
/// Base for auth-server web commands: they post to Config.instance.authServerApiUrl.
/// </summary>
public abstract class AuthServerCommand : GameServerCommand
{
    protected AuthServerCommand(string sName)
        : base(sName)
    {
    }

    /// <summary>
    /// Any value the caller wants back in its Finished handler.
    /// </summary>
    public object stateData { get; set; }

    protected override string url
    {
        get { return Config.instance.authServerApiUrl; }
    }
}
