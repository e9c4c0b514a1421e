public class GearRuneEnchantRecipe
{
}
