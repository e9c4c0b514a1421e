/// <summary>
/// Defines the "OpenIntro" command, which sends only its name. Its response runs only the inherited
/// body handling and exposes no fields of its own.
/// </summary>
public class OpenIntroNACommand : NativeApiCommand {

    public OpenIntroNACommand() : base("OpenIntro") {
    }

    //===========================================================

    protected override NativeApiResponse CreateResponse() {
        return new OpenIntroNAResponse();
    }
}

//=============================================================================

public class OpenIntroNAResponse : NativeApiResponse {

    public OpenIntroNAResponse() {
    }

    //===========================================================

    protected override void HandleBody() {
        base.HandleBody();
    }
}
