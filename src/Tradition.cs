public class Tradition
{
}
