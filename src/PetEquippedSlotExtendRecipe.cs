public class PetEquippedSlotExtendRecipe
{
}
