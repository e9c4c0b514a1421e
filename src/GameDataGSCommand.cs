/*
 * Builds the GamePacketDatas request, sending only the access token. GameMetaData is a settable
 * property, but MakeRequestContent does not put it into the body.
 */
using UnityEngine;
using LitJson;


public class GameDataGSCommand : GameServerCommand {

	public GameDataGSCommand()
		: base("GamePacketDatas") {
	}

	public string GameAccessToken { get; set; }
    public JsonData GameMetaData { get; set; }

    protected override GameServerResponse CreateResponse() {
		return new GameDataGSResponse();
	}

	protected override JsonData MakeRequestContent() {
		JsonData requestContent = base.MakeRequestContent();
		requestContent["accessToken"] = this.GameAccessToken;
		return requestContent;
	}
}
