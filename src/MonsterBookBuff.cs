public class MonsterBookBuff
{
}
