public class PetInstance
{
}
