public class Character
{
}
