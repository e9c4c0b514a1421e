public class Pet
{
}
