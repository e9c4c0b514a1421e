public class EquippedGearEnchantSet
{
}
