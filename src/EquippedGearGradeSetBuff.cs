public class EquippedGearGradeSetBuff
{
}
