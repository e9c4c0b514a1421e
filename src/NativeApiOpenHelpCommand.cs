/// <summary>
/// Defines the "OpenHelp" command, which sends only its name. Its response runs only the inherited
/// body handling and exposes no fields of its own.
/// </summary>
public class OpenHelpNACommand : NativeApiCommand {

    public OpenHelpNACommand() : base("OpenHelp") {
    }

    //===========================================================

    protected override NativeApiResponse CreateResponse() {
        return new OpenHelpNAResponse();
    }
}

//=============================================================================

public class OpenHelpNAResponse : NativeApiResponse {

    public OpenHelpNAResponse() {
    }

    //===========================================================

    protected override void HandleBody() {
        base.HandleBody();
    }
}
