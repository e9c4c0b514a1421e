public class OpenSchedule
{
}
