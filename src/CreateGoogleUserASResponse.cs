/// <summary>
/// Reply to Google account creation; userId and userSecret come from CreateUserASResponse.
/// </summary>
public class CreateGoogleUserASResponse : CreateUserASResponse
{
    public CreateGoogleUserASResponse()
        : base()
    {
    }
}
