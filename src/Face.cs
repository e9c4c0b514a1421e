public class Face
{
}
