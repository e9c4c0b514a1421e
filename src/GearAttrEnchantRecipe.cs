public class GearAttrEnchantRecipe
{
}
