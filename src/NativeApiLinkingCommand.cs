/*
 * Defines the "Linking" command and its response. The command only supplies its name and a
 * response factory, and the response reads no fields of its own.
 */
using LitJson;

public class LinkingNACommand : NativeApiCommand {

    public LinkingNACommand() : base("Linking") {
    }

    //===========================================================

    protected override NativeApiResponse CreateResponse() {
        return new LinkingNAResponse();
    }
}

//=============================================================================

public class LinkingNAResponse : NativeApiResponse {

    /// <summary>
    /// Exposes result code 101 under this name so callers can compare it with the response result.
    /// </summary>
    public const int kResult_Moved = 101;

    public LinkingNAResponse() {
    }

    //===========================================================

    protected override void HandleBody() {
        base.HandleBody();
    }
}
