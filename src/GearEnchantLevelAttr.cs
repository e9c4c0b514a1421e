public class GearEnchantLevelAttr
{
}
