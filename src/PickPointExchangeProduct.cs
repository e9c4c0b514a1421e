public class PickPointExchangeProduct
{
}
