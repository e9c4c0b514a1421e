public class PetPhase
{
}
