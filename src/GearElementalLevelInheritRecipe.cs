public class GearElementalLevelInheritRecipe
{
}
