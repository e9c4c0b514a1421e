public class GearAttrEnchantLevelAttr
{
}
