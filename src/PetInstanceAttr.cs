public class PetInstanceAttr
{
}
