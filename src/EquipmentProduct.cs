public class EquipmentProduct
{
}
