public class Recipe
{
}
