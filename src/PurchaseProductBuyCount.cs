public class PurchaseProductBuyCount
{
}
