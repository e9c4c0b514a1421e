public class GearInstance
{
}
