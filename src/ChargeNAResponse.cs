/// <summary>
/// Reply to a charge: after the base body handling it reads the "logId" string from the reply JSON.
/// </summary>
public class ChargeNAResponse : NativeApiResponse
{
    /// <summary>
    /// ExitPopupNAResponse uses the same value, 101, for its own constant, so check result against
    /// the constant of the matching reply class.
    /// </summary>
    public const int kResult_Cancled = 101;

    private string m_sLogId;

    public ChargeNAResponse()
    {        
    }

    public string logId
    {
        get;
        private set;
    }

    protected override void HandleBody()
    {
        base.HandleBody();
        logId = LitJsonUtil.GetStringProperty(m_joContent, "logId");
    }
}
