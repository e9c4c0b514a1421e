/// <summary>
/// Shared base for account-creation commands; it only passes the command name on to
/// AuthServerCommand.
/// </summary>
public abstract class CreateUserASCommand : AuthServerCommand
{
    public CreateUserASCommand(string sCommand)
        : base(sCommand)
    {
    }
}
