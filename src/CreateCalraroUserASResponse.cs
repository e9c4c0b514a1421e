/// <summary>
/// Reply to the Calraro account-creation command. It adds nothing to the shared userId and
/// userSecret parsing.
/// </summary>
public class CreateCalraroUserASResponse : CreateUserASResponse
{
    public CreateCalraroUserASResponse()
        : base()
    {
    }
}
