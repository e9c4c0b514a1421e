public class PickAvailableProduct
{
}
