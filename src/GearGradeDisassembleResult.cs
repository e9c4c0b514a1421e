public class GearGradeDisassembleResult
{
}
