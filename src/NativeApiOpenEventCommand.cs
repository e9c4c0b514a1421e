/// <summary>
/// Defines the "OpenEvent" command, which sends only its name. Its response runs only the inherited
/// body handling and exposes no fields of its own.
/// </summary>
public class OpenEventNACommand : NativeApiCommand {

    public OpenEventNACommand() : base("OpenEvent") {
    }

    //===========================================================

    protected override NativeApiResponse CreateResponse() {
        return new OpenEventNAResponse();
    }
}

//=============================================================================

public class OpenEventNAResponse : NativeApiResponse {

    public OpenEventNAResponse() {
    }

    //===========================================================

    protected override void HandleBody() {
        base.HandleBody();
    }
}
