public class Event
{
}
