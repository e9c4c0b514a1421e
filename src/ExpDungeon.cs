public class ExpDungeon
{
}
