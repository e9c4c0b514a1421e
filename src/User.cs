public class User
{
}
