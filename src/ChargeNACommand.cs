/// <summary>
/// Builds the native "Charge" request. The caller sets the player ID, the in-app product key, and
/// the log ID in both plain and Base64 form, and MakeRequestContent copies all four into the base
/// request JSON.
/// </summary>
public class ChargeNACommand : NativeApiCommand
{
    private string m_sPlayerId;

    private string m_sInAppProductKey;

    private string m_sLogId;

    /// <summary>
    /// Kept apart from m_sLogId: nothing here derives one from the other, so the caller must set
    /// both.
    /// </summary>
    private string m_sLogIdBase64String;

    public ChargeNACommand()
        : base("Charge")
    {
    }

    public string playerId
    {
        get { return m_sPlayerId; }
        set { m_sPlayerId = value; }
    }

    public string inAppProductKey
    {
        get { return m_sInAppProductKey; }
        set { m_sInAppProductKey = value; }
    }

    public string logId
    {
        get { return m_sLogId; }
        set { m_sLogId = value; }
    }

    public string logIdBase64String
    {
        get { return m_sLogIdBase64String; }
        set { m_sLogIdBase64String = value; }
    }
    
    protected override NativeApiResponse CreateResponse()
    {
        return new ChargeNAResponse();
    }

    protected override LitJson.JsonData MakeRequestContent()
    {
        LitJson.JsonData joContent = base.MakeRequestContent();
        // All four keys are written each time from the current field values, so the properties
        // must be set before the request is built.
        joContent["playerId"] = m_sPlayerId;
        joContent["inAppProductKey"] = m_sInAppProductKey;
        joContent["logId"] = m_sLogId;
        joContent["logIdBase64String"] = m_sLogIdBase64String;

        return joContent;
    }
}
