public class DungeonKingEventEntry
{
}
