public class Monster
{
}
