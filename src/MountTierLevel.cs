public class MountTierLevel
{
}
