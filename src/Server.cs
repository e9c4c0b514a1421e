public class Server
{
}
