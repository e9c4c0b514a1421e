public class SkyDungeonClearGrade
{
}
