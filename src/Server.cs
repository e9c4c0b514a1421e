/// <summary>
/// A game server of the server list.
/// </summary>
public class Server
{
	/// <summary>
	/// Copies each argument unchanged into a property with a private setter, so a Server never
	/// changes after construction.
	/// </summary>
	public Server(int nServerId, string sServerName, string sApiUrl, string sProxyServerIp, int nProxyServerPort, bool bIsMaintenance, int nStateCode, int nDisplayNo, bool bIsRecommend)
	{
		ServerId = nServerId;
		ServerName = sServerName;
		ApiUrl = sApiUrl;
		ProxyServerIp = sProxyServerIp;
		ProxyServerPort = nProxyServerPort;
		IsMaintenance = bIsMaintenance;
		StateCode = nStateCode;
		DisplayNo = nDisplayNo;
		IsRecommend = bIsRecommend;
	}

	public int ServerId { get; private set; }
	public string ServerName { get; private set; }
	public string ApiUrl { get; private set; }
	public string ProxyServerIp { get; private set; }
	public int ProxyServerPort { get; private set; }
	/// <summary>
	/// IsMaintenance and IsRecommend are independent flags; the constructor does not tie them to
	/// StateCode.
	/// </summary>
	public bool IsMaintenance { get; private set; }
	/// <summary>
	/// StateCode is also the source of State, which is just its decimal text, so a code of 3 shows
	/// as "3".
	/// </summary>
	public int StateCode { get; private set; }
	public int DisplayNo { get; private set; }
	public bool IsRecommend { get; private set; }

	/// <summary>
	/// The state as shown, its code.
	/// </summary>
	public string State { get { return StateCode.ToString(); } }
}
