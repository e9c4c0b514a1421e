public class GearEnchantRecipe
{
}
