public class ShineOrichalcumRecipe
{
}
