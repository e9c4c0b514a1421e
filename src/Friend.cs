public class Friend
{
}
