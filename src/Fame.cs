public class Fame
{
}
