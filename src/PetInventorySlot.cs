public class PetInventorySlot
{
}
