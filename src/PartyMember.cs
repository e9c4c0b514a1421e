public class PartyMember
{
}
