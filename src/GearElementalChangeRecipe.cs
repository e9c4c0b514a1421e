public class GearElementalChangeRecipe
{
}
