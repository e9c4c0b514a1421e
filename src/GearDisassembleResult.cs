public class GearDisassembleResult
{
}
