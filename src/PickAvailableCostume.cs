public class PickAvailableCostume
{
}
