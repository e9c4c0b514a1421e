public class GearRune
{
}
