public class GameTip
{
}
