public class FallenCity
{
}
