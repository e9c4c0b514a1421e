public class EquippedPet
{
}
