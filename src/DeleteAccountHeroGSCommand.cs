/*
 * Builds the game-server request that deletes one hero. The access token and the hero's
 * account-scoped id are sent as accessToken and accountHeroId, and DeleteAccountHeroGSResponse
 * parses the reply.
 */
using UnityEngine;
using LitJson;


public class DeleteAccountHeroGSCommand : GameServerCommand {
	public DeleteAccountHeroGSCommand()
		: base("DeleteAccountHero") {
	}

	public string GameAccessToken { get; set; }

	public int CharacterAccountId { get; set; }

	protected override GameServerResponse CreateResponse() {
		return new DeleteAccountHeroGSResponse();
	}

	protected override JsonData MakeRequestContent() {
		JsonData requestContent = base.MakeRequestContent();
		requestContent["accessToken"] = this.GameAccessToken;
		requestContent["accountHeroId"] = this.CharacterAccountId;
		return requestContent;
	}
}
