public class Pattern
{
}
