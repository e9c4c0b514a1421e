public class GearTier
{
}
