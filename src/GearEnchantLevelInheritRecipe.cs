public class GearEnchantLevelInheritRecipe
{
}
