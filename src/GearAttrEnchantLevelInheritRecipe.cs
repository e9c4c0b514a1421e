public class GearAttrEnchantLevelInheritRecipe
{
}
