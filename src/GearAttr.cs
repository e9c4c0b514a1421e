public class GearAttr
{
}
