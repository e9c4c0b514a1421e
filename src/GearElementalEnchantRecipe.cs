public class GearElementalEnchantRecipe
{
}
