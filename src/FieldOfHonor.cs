public class FieldOfHonor
{
}
