public class Mount
{
}
