/// <summary>
/// Builds the native "IsVisibleFriend" request with no extra fields and pairs it with
/// IsVisibleFriendNAResponse as its reply.
/// </summary>
public class IsVisibleFriendNACommand : NativeApiCommand
{
    public IsVisibleFriendNACommand()
        : base("IsVisibleFriend")
    {
    }

    protected override NativeApiResponse CreateResponse()
    {
        return new IsVisibleFriendNAResponse();
    }
}
