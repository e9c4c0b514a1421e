public class MountTier
{
}
