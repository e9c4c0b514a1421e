public class ExpDungeonDifficulty
{
}
