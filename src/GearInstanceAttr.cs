public class GearInstanceAttr
{
}
