/// <summary>
/// Defines the "OpenHomepage" command, which sends only its name. Its response runs only the
/// inherited body handling and exposes no fields of its own.
/// </summary>
public class OpenHomepageNACommand : NativeApiCommand {

    public OpenHomepageNACommand() : base("OpenHomepage") {
    }

    //===========================================================

    protected override NativeApiResponse CreateResponse() {
        return new OpenHomepageNAResponse();
    }
}

//=============================================================================

public class OpenHomepageNAResponse : NativeApiResponse {

    public OpenHomepageNAResponse() {
    }

    //===========================================================

    protected override void HandleBody() {
        base.HandleBody();
    }
}
