public class EquippedGearEnchantSetBuff
{
}
