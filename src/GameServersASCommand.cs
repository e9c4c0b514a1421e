/// <summary>
/// Asks for the game server list.
/// </summary>
public class GameServersASCommand : AuthServerCommand
{
    public GameServersASCommand()
        : base("GameServers")
    {
    }

    protected override AuthServerResponse CreateResponse()
    {
        return new GameServersASResponse();
    }
}
