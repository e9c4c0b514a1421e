public class GearGrade
{
}
