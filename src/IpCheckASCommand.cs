using LitJson;


/// <summary>
/// IP Check AS 명령.
/// </summary>
public class IpCheckASCommand : AuthServerCommand {
	/// <summary>
	/// 생성자.
	/// </summary>
	public IpCheckASCommand()
		: base("IpCheck") {
	}

    protected override AuthServerResponse CreateResponse()
    {
        return new IpCheckASResponse();
    }

	/// <summary>
	/// Sends only the base request content, because this command has no fields of its own.
	/// </summary>
	protected override JsonData MakeRequestContent () {
		return base.MakeRequestContent ();
	}
}
