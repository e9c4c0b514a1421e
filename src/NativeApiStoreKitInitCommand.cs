/*
 * Starts the store setup under the command name "StoreKitInit", passing the caller-set PublicKey
 * in the request under "publicKey". The response exposes only result code 101, as kResult_Cancled,
 * and reads nothing else from the content.
 */
using LitJson;

public class StoreKitInitNACommand : NativeApiCommand
{
    string m_sPublicKey;

    public StoreKitInitNACommand() : base("StoreKitInit") {
    }

    //===========================================================

    public string PublicKey { get { return m_sPublicKey; } set { m_sPublicKey = value; } }

    protected override NativeApiResponse CreateResponse() {
        return new StoreKitInitNAResponse();
    }

    protected override JsonData MakeRequestContent()
    {
        JsonData joRet = base.MakeRequestContent();
        // Added after the base content is built, so this key sits alongside whatever the inherited
        // request already holds.
        joRet["publicKey"] = m_sPublicKey;
        return joRet;
    }
}

//=============================================================================

public class StoreKitInitNAResponse : NativeApiResponse
{
    public const int kResult_Cancled = 101;

    public StoreKitInitNAResponse() { }

    //===========================================================

    protected override void HandleBody() { base.HandleBody(); }
}
