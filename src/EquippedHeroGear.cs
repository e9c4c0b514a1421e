public class EquippedHeroGear
{
}
