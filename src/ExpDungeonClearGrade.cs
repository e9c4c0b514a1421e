public class ExpDungeonClearGrade
{
}
