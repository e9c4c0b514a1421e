/*
 * Requests the auth server's system settings, always tagging the body with storeType set to
 * playstore. SystemSettingsASResponse parses the reply.
 */
using UnityEngine;
using LitJson;

public class SystemSettingsASCommand : AuthServerCommand {
	 /// <summary>
	/// 생성자.
	/// </summary>
	public SystemSettingsASCommand()
		: base("SystemSettings") {
	}
     protected override AuthServerResponse CreateResponse()
    {
        return new SystemSettingsASResponse ();
    }

    protected override JsonData MakeRequestContent()
    {
        JsonData requestContent = base.MakeRequestContent();
        requestContent["storeType"] = "playstore";
        return requestContent;
    }
}
