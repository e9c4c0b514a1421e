public class SkyDungeon
{
}
