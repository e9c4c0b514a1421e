public class MonsterBook
{
}
