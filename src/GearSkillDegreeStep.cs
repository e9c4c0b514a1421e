public class GearSkillDegreeStep
{
}
