/// <summary>
/// Holds a message id, a localized description and an apply type. The description is taken from
/// Config.instance.Dic by key and replaces the sDescription argument.
/// </summary>
public class SystemMessage
{
    public SystemMessage(int nMessageId, string sDescription, string sDescriptionKey, int nApplyType)
    {
        MessageId = nMessageId;
        Description = sDescription;
        DescriptionKey = sDescriptionKey;
        Description = Config.instance.Dic[sDescriptionKey];
        ApplyType = nApplyType;
    }

    public int MessageId { get; private set; }
    public string Description { get; private set; }
    public string DescriptionKey { get; private set; }
    public int ApplyType { get; private set; }
}
