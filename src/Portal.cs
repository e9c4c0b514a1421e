public class Portal
{
}
