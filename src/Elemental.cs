public class Elemental
{
}
