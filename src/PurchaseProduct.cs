public class PurchaseProduct
{
}
