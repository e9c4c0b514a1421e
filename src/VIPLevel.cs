public class VIPLevel
{
}
