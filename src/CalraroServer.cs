/// <summary>
/// A server of the Calraro platform's server list, as the lobby shows it.
/// </summary>
public class CalraroServer
{
    public int Id { get; set; }

    public string Name { get; set; }

    public string State { get; set; }
}
