/*
 * Defines the "UnRegister" command, which sends only its name. The response adds no data, so
 * callers rely on the inherited result alone.
 */
using LitJson;

public class UnRegisterNACommand : NativeApiCommand {

    public UnRegisterNACommand() : base("UnRegister") {
    }

    //===========================================================

    protected override NativeApiResponse CreateResponse() {
        return new UnRegisterNAResponse();
    }
}

//=============================================================================

public class UnRegisterNAResponse : NativeApiResponse {

    public UnRegisterNAResponse() {
    }

    //===========================================================

    protected override void HandleBody() {
        base.HandleBody();
    }
}
