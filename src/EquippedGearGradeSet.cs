public class EquippedGearGradeSet
{
}
