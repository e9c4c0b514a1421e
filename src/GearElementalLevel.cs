public class GearElementalLevel
{
}
