public class PetLevel
{
}
