public class Gear
{
}
