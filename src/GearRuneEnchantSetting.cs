public class GearRuneEnchantSetting
{
}
