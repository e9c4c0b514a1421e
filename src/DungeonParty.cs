public class DungeonParty
{
}
