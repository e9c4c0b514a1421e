public class GearComposeRecipe
{
}
