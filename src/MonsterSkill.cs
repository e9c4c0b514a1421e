public class MonsterSkill
{
}
