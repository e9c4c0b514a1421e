/*
 * Builds the GameLogin request, sending the user access token from the auth login. LoginGSResponse
 * parses the reply and stores the game access token it returns.
 */
using LitJson;


public class LoginGSCommand : GameServerCommand {

	public LoginGSCommand()
		: base("GameLogin") {
	}

	public string UserAccessToken { get; set; }

	protected override GameServerResponse CreateResponse() {
		return new LoginGSResponse();
	}

	protected override JsonData MakeRequestContent() {
		JsonData requestContent = base.MakeRequestContent();
		requestContent["userAccessToken"] = this.UserAccessToken;
		return requestContent;
	}
}
