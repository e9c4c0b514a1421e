public class PickPetAvailableProduct
{
}
