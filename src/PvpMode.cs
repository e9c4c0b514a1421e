public class PvpMode
{
}
