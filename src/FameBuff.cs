public class FameBuff
{
}
