public class Party
{
}
