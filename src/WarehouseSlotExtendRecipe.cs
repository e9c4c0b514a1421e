public class WarehouseSlotExtendRecipe
{
}
