public class Npc
{
}
