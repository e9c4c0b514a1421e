public class MonsterBookContinentBuff
{
}
