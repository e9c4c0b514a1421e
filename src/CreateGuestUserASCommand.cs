/// <summary>
/// Asks the login service to create a guest account.
/// </summary>
public class CreateGuestUserASCommand : CreateUserASCommand
{
    public CreateGuestUserASCommand()
        : base("CreateGuestUser")
    {
    }

    protected override AuthServerResponse CreateResponse()
    {
        return new CreateGuestUserASResponse();
    }
}
